/*
 * Builds a data-entry form at run time from the column list of one table, which it fetches through
 * a remote service call. It either inserts a new record or edits the record whose ID is given in
 * UpdateBy. OnLoad runs LoadUI to create one label and one editor per column, named "lbl_" and
 * "ed_" plus the column name. It then runs BindGrid to fill those editors from the stored record,
 * and every later step finds an editor again by its "ed_" name. The personID field chooses the
 * mode everywhere: empty means add and anything else means update, so it and TableName must be set
 * before the form loads. The OK button copies editor values into a DataRow and then either returns
 * the row to the caller when the form runs as a dialog, or sends the table to the InsertData or
 * UpdateData service.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using IS.VELVETO.WinUI.DataExpress.Editors;

using Cyroto.Common.BizCommon;
using Cyroto.Common.Encoder;
using Cyroto.Client.BizUI;

namespace Cyroto.Client.BizUI.TreeListEdit
{
	/// <summary>
	/// The ToAdded and ToUpdated properties are filled only in dialog mode, and they carry the row
	/// and its table back to the caller after DialogResult.OK.
	/// </summary>
	public class FrmInsertOrUpdate:System.Windows.Forms.Form,IAddOrUpdateForm
	{
		/// <summary>
		/// Record ID for update mode. The empty string marks add mode and is tested by layout,
		/// binding and saving alike.
		/// </summary>
		private string personID="";
        /// <summary>
        /// 所有的编辑字段数
        /// </summary>
		private int _controlRowsCount=15;//共15个字段
		/// <summary>
		/// Pixel widths of each editor and each label. Their setters reject values under 35.
		/// </summary>
		private int _editorWidth=175;
		private int _lableWidth=90;
		/// <summary>
		/// Column structure of the table, loaded by ShowAllColumnsCondition. In add mode new rows
		/// are created from it and collect in it.
		/// </summary>
		private System.Data.DataTable table=null;
		/// <summary>
		/// The record fetched by BindGrid in update mode. Saving writes into its first row.
		/// </summary>
		private System.Data.DataTable updateTable=null;
		private string _tableName="BIZ_PSN_BASEINFO";
		/// <summary>
		/// Table description from BizCommon.GetTableDesc. It is used in the window and button
		/// titles and is passed to the insert and update services.
		/// </summary>
		private string des="";
		private System.ComponentModel.IContainer components = null;
		private System.EventHandler _onEditorValueChanged;
		private string _upLevelCode="";
		/// <summary>
		/// Preset values for add mode, keyed by column name. Each value is read as a string array:
		/// element 1 is passed as SetValue's first argument and element 0 as its second, and the
		/// matching editor is then disabled.
		/// </summary>
		private System.Collections.Hashtable _initColums=new Hashtable();
		private IS.VELVETO.WinUI.DataExpress.Editors.StyleController styleController1;
		private IS.VELVETO.WinUI.DataExpress.Common.ToolTipController toolTipController1;
		private IS.VELVETO.WinUI.DataExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
		private IS.VELVETO.WinUI.DataExpress.Editors.StyleController styleController2;
		private System.Data.DataRow _toAddedRow;
		public System.Data.DataRow ToAddedRow
		{
			get{return this._toAddedRow;}
			set{this._toAddedRow=value;}
		}
		private System.Data.DataRow _toUpdatedRow;
		public System.Data.DataRow ToUpdatedRow
		{
			get{return this._toUpdatedRow;}
			set{this._toUpdatedRow=value;}
		}
		private System.Data.DataTable _toAddedTable;
		public System.Data.DataTable ToAddedTable
		{
			get{return this._toAddedTable;}
			set{this._toAddedTable=value;}
		}
		private System.Data.DataTable _toUpdatedTable;
		public System.Data.DataTable ToUpdatedTable
		{
			get{return this._toUpdatedTable;}
			set{this._toUpdatedTable=value;}
		}
		protected string DisplayColumnsStr
		{
			get
			{
				return _displayColumnsStr;
			}
			set
			{
				// Storing a new string also reloads the record through BindGrid, which does
				// nothing in add mode.
				_displayColumnsStr = value;
				BindGrid();
			}
		}
        /// <summary>
        /// 要显示的列，为空时显示所有列
        /// </summary>
		private System.Collections.Specialized.StringCollection _displayColumns=new System.Collections.Specialized.StringCollection();
		public System.Collections.Specialized.StringCollection DisplayColumns
		{
			get{return this._displayColumns;}
			set
			{
				this._displayColumns=value;
				// Rebuilds the comma list, so for A and B the string becomes "A,B," with a
				// trailing comma, and an empty collection gives "*". Unlike DisplayColumnsStr,
				// this setter does not call BindGrid.
				string displayColumns="";
				foreach(string str in _displayColumns)
				{
					displayColumns=displayColumns+str+",";
				}
				if(displayColumns=="")
				{
					displayColumns="*";
				}
				this._displayColumnsStr=displayColumns;
			}
		}

		private string _displayColumnsStr="*";

		/// <summary>
		/// Raises EditorValueChanged with the sending editor and an argument naming its column.
		/// Both TextChanged handlers pass through here.
		/// </summary>
		public virtual void OnEditorValueChange(object sender,EditorValueChangedArg e)
		{
			if(_onEditorValueChanged!=null)
				_onEditorValueChanged(sender,e);
		}
		public event EventHandler EditorValueChanged
		{
			add{this._onEditorValueChanged+=value;}
			remove{this._onEditorValueChanged-=value;}
		}

		
		/// <summary>
		/// Set to true only after a service reports a saved row. In dialog mode it stays false, and
		/// the caller reads DialogResult instead.
		/// </summary>
		private bool _sucessful=false;
		public bool Successful
		{
			get{return this._sucessful;}
			set{this._sucessful=value;}
		}
		/// <summary>
		/// When true, saving hands the row back through ToAddedRow or ToUpdatedRow and closes with
		/// OK instead of calling a service.
		/// </summary>
		private bool _runAsDialog=false;
        /// <summary>
        /// 上级代码
        /// </summary>
		public string UpLevelCode
		{
			get{return this._upLevelCode;}
			set{this._upLevelCode = value;}
		}
		public System.Collections.Hashtable InitColums
		{
			get{return this._initColums;}
			set{this._initColums = value;}
		}
        /// <summary>
        /// 数据表名称
        /// </summary>
       [global::System.ComponentModel.Description("数据表名称")]  
		public string TableName
		{
			get{return _tableName;}
			set{
				_tableName=value;
				try
				{
					// A failed lookup is swallowed, and des keeps its previous value, which starts
					// as an empty string.
					des=BizCommon.GetTableDesc(_tableName);
				}
				catch
				{}
			}
		}
		public int ControlRowsCount
		{
			get{return _controlRowsCount;}
			set
			{
				if(value<1)
				{
					throw new Exception("不能设置小于1");
				}
				_controlRowsCount = value;
			}
		}
		public int LableWidth
		{
			get{return _lableWidth;}
			set
			{
				if(value<35)
				{
					throw new Exception("不能设置小于35");
				}
				_lableWidth = value;
			}
		}
		public int EditorWidth
		{
			get{return this._editorWidth;}
			set
			{
				if(value<35)
				{
					throw new Exception("不能设置小于35");
				}
				_editorWidth = value;
			}
		}
		/// <summary>
		/// 用于更新操作时，指示要更新的记录标识
		/// </summary>
		public string UpdateBy
		{
			get
			{
				return personID;
			}
			set
			{
				personID = value;
			}
		}
		public FrmInsertOrUpdate()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		/// <summary>
		/// Each constructor runs InitializeComponent first and then stores only its own setting;
		/// the other fields keep their defaults.
		/// </summary>
		public FrmInsertOrUpdate(bool runAsDialog)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			this._runAsDialog=runAsDialog;
		}
		public FrmInsertOrUpdate(string uplevelCode)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			this._upLevelCode=uplevelCode;
		}
		public FrmInsertOrUpdate(Hashtable table)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			this._initColums=table;
		}
		public FrmInsertOrUpdate(string uplevelCode,Hashtable table)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			this._upLevelCode=uplevelCode;
			this._initColums=table;
		}
        /// <summary>
        /// 获得某个列所对应的控件
        /// </summary>
		public Control GetControlByColumnName(string column,ref Type type)
		{
			// Searches child controls recursively. When no editor exists for the column it returns
			// null and leaves type as the caller passed it.
			Control[] controls=this.Controls.Find("ed_"+column,true);
			if(controls.Length==0){return null;}
			// The reported type comes from the column's display type, not from the control that
			// was found: DATE and DATETIME columns report DateEdit, and all others report
			// BizCommonButtonEditor.
			if(BizCommon.GetColDispType(_tableName,column)=="DATE" || BizCommon.GetColDispType(_tableName,column)=="DATETIME")
			{
				type=typeof(DateEdit);
			}
			else
			{
				type=typeof(BizCommonButtonEditor);
			}
			return controls[0];
		}

		protected override void OnLoad(EventArgs e)
		{
			// LoadUI must run before BindGrid, because binding finds editors by name. Any
			// exception from either call is reported and the form is closed.
			try
			{
				base.OnLoad (e);
				LoadUI();
				BindGrid();
			}
			catch(System.Exception exc)
			{
				MessageBox.Show("异常:"+exc.Message);
				this.Close();
			}
		}
		/// <summary>
		/// 显示数据表的所有列
		/// </summary>
		private void ShowAllColumnsCondition()
		{
			// Only the column list of this result is used here. The same DataTable later supplies
			// NewRow in add mode.
			this.table=Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll","GetTableStruct",this._tableName) as System.Data.DataTable;
			int columnCounts=0;
			int columnCount=table.Columns.Count;
			// The group count is a ceiling division. For example, 20 columns at 15 rows per group
			// gives 20/15 = 1, plus 1 for the remainder of 5, so 2 groups.
			columnCounts=columnCount/_controlRowsCount;
			if((columnCount%_controlRowsCount)>0)
			{columnCounts++;}

			//计量宽高:MAX(控件1...)
			int maxHeight=0;
			int maxWidth=0;
			for(int i=0;i<columnCounts;i++)
			{
				for(int j=0;j<this._controlRowsCount;j++)
				{
					// The last group may be short, so the loop stops once the flat index i*rows+j
					// reaches the column count.
					if((i*_controlRowsCount+j)>=columnCount)
					{break;}
					DataColumn column= table.Columns[i*_controlRowsCount+j];
					string dis=BizCommon.GetColDesc("",column.ColumnName);

					//-----lable---------
					System.Windows.Forms.Label lblColumnDesc=new System.Windows.Forms.Label();
					lblColumnDesc.Text=BizCommon.GetColDesc(this._tableName,column.ColumnName)+":";
					lblColumnDesc.Name="lbl_"+column.ColumnName;
					//-------editor-------

					if(BizCommon.GetColDispType(_tableName,column.ColumnName)=="DATE" || BizCommon.GetColDispType(_tableName,column.ColumnName)=="DATETIME")
					{
						DateEdit dateControl=new DateEdit();
						dateControl.StyleController				=this.styleController1			;
						dateControl.ToolTipController			=this.toolTipController1		;
						dateControl.Name						= "ed_"+column.ColumnName;
						lblColumnDesc.Width										=this._lableWidth;
						dateControl.Width										=this._editorWidth;
						dateControl.ToolTip										="请在此处填写"+lblColumnDesc.Text.TrimEnd(':')+"信息";
						dateControl.TextChanged									+=new EventHandler(editor_TextChanged);
						this.Controls.Add(lblColumnDesc);
						this.Controls.Add(dateControl);
						// Each group is label width + 50 + editor width + 30 pixels wide, and each
						// row is 30 pixels tall. With the defaults, the column at i=1, j=4 gets
						// its label at (50+1*345, 50+4*30) = (395, 170) and its editor at x =
						// 395+90+20 = 505.
						lblColumnDesc.Location=new System.Drawing.Point(50+i*(this._lableWidth+50+this._editorWidth+30),50+j*30);
						
						dateControl.Location=new System.Drawing.Point(lblColumnDesc.Right+20,50+j*30);

                        string columnDispType = BizCommon.GetColDispType(_tableName, column.ColumnName);
                        if (columnDispType == "CODE")
                        {
                            {
                                if (personID != null && personID.Length > 0)
                                {
                                    dateControl.Enabled = false;
                                    dateControl.Properties.Buttons.Clear();

                                   
                                }
                            }
                        }
						// Presets apply only in add mode, and the editor is disabled so the preset
						// value cannot be changed.
						if(this._initColums.ContainsKey(column.ColumnName)&&personID.Length==0)
						{
							string[] values=_initColums[column.ColumnName] as string[];
							dateControl.SetValue(values[1],values[0]);
							dateControl.Enabled=false;
						}

						// maxHeight tracks the top of the lowest row and maxWidth the right edge
						// of the widest editor plus 20. Both size the form after the loop.
						if(maxHeight<(50+j*30))
						{
							maxHeight = 50+j*30;
						}
						if(maxWidth<(dateControl.Right+20))
						{
							maxWidth=dateControl.Right+20;
						}
					}
					else
					{
						BizCommonButtonEditor control=new BizCommonButtonEditor();
						control.TableNameAndColName								= _tableName+"|"+column.ColumnName;
						control.Name											= "ed_"+column.ColumnName;
						control.StyleController									=this.styleController1			;
						control.ToolTipController								=this.toolTipController1		;
						lblColumnDesc.Width										=this._lableWidth;
						control.Width											=this._editorWidth;

						control.ToolTip											="请在此处填写"+lblColumnDesc.Text.TrimEnd(':')+"信息";
						control.TextChanged										+=new EventHandler(editor1_TextChanged);
						this.Controls.Add(lblColumnDesc);
						this.Controls.Add(control);
						lblColumnDesc.Location=new System.Drawing.Point(50+i*(this._lableWidth+50+this._editorWidth+30),50+j*30);
						
						control.Location=new System.Drawing.Point(lblColumnDesc.Right+20,50+j*30);
						// Every button editor receives the parent code, the same code later used
						// to ask for the next code after an insert.
						control.UpLevelCode										=this._upLevelCode;
						if(this._initColums.ContainsKey(column.ColumnName)&&personID.Length==0)
						{
							string[] values=_initColums[column.ColumnName] as string[];
							control.SetValue(values[1],values[0]);
							control.Enabled=false;
						}
						
						string columnDispType = BizCommon.GetColDispType(_tableName, column.ColumnName);
						if (columnDispType == "CODE")
						{
							{
								// In update mode a CODE column is disabled and its buttons are
								// removed, so the record's code cannot be edited.
								if (personID != null && personID.Length > 0)
								{
									control.Enabled = false;
									control.Properties.Buttons.Clear();

								   
								}
							}
						}
						if(maxHeight<(50+j*30))
						{
							maxHeight = 50+j*30;
						}
						if(maxWidth<(control.Right+20))
						{
							maxWidth=control.Right+20;
						}
					}

					//控件创建结束
				}
			}

			this.PointToClient(new Point(0,0));
			// For one full group of 15 rows at the default widths, maxHeight is 50+14*30 = 470 and
			// maxWidth is 50+90+20+175+20 = 355, which gives a 405 by 620 form.
			this.Width = maxWidth+50;
			this.Height = maxHeight+150;
			System.Windows.Forms.Button btnOk=new Button();
			btnOk.AutoSize=true;
			// In add mode the titles trim any trailing '表' characters from the description; in
			// update mode the description is used unchanged.
			if(personID.Length==0)
			{
                this.Text = "添加" + des.TrimEnd('表');
                btnOk.Text = "添加" + des.TrimEnd('表');
                
			}
			else
			{
				this.Text="更新"+des;
				btnOk.Text="更新"+des;
			}
			btnOk.Click+=new EventHandler(btn_Click);
			System.Windows.Forms.Button btnCancel=new Button();
			btnCancel.Text="取消";
			btnCancel.AutoSize=true;
			// The OK button sits 80 pixels above the form's bottom edge, left of centre by the
			// Cancel width plus 10. The Cancel button is 25 pixels to its right at the same top.
			btnOk.Location=new Point((this.Width-btnOk.Width)/2-btnCancel.Width-10,this.Height-80);
			this.Controls.AddRange(new Control[]{btnOk});
			btnCancel.Location=new Point(btnOk.Right+25,btnOk.Top);
			btnCancel.Click+=new EventHandler(cacel_Click);
			this.Controls.AddRange(new Control[]{btnCancel});

		}

		private void cacel_Click(object sender,System.EventArgs e)
		{
			// Closing with Cancel leaves the row properties and Successful untouched.
			this.DialogResult=System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// 只显示某些相关的列
		/// </summary>
		private void ShowPartlyColumns()
		{
			// Uses the same layout as ShowAllColumnsCondition but is driven by the names in
			// DisplayColumns. It never fetches the table structure, which only add mode needs.
			// With an empty list no editors are made, and the form shrinks to 50 by 150 with just
			// the two buttons.
			int columnCounts=0;
			int columnCount=_displayColumns.Count;
			columnCounts=columnCount/_controlRowsCount;
			if((columnCount%_controlRowsCount)>0)
			{columnCounts++;}

			//计量宽高:MAX(控件1...)
			int maxHeight=0;
			int maxWidth=0;
			for(int i=0;i<columnCounts;i++)
			{
				for(int j=0;j<this._controlRowsCount;j++)
				{
					if((i*_controlRowsCount+j)>=columnCount)
					{break;}
					// Names are used exactly as given and looked up through BizCommon; they are
					// not checked against the table.
					string column= _displayColumns[i*_controlRowsCount+j];
					string dis=BizCommon.GetColDesc("",column);

					//-----lable---------
					System.Windows.Forms.Label lblColumnDesc=new System.Windows.Forms.Label();
					lblColumnDesc.Text=BizCommon.GetColDesc(this._tableName,column)+":";
					lblColumnDesc.Name="lbl_"+column;
					//-------editor-------

					if(BizCommon.GetColDispType(_tableName,column)=="DATE" || BizCommon.GetColDispType(_tableName,column)=="DATETIME")
					{
						DateEdit dateControl=new DateEdit();
						dateControl.StyleController				=this.styleController1			;
						dateControl.ToolTipController			=this.toolTipController1		;
						dateControl.Name						= "ed_"+column;
						lblColumnDesc.Width										=this._lableWidth;
						dateControl.Width										=this._editorWidth;
						dateControl.ToolTip										="请在此处填写"+lblColumnDesc.Text.TrimEnd(':')+"信息";
						dateControl.TextChanged									+=new EventHandler(editor_TextChanged);
						this.Controls.Add(lblColumnDesc);
						this.Controls.Add(dateControl);
						lblColumnDesc.Location=new System.Drawing.Point(50+i*(this._lableWidth+50+this._editorWidth+30),50+j*30);
						
						dateControl.Location=new System.Drawing.Point(lblColumnDesc.Right+20,50+j*30);

						string columnDispType = BizCommon.GetColDispType(_tableName, column);
						if (columnDispType == "CODE")
						{
							{
								if (personID != null && personID.Length > 0)
								{
									dateControl.Enabled = false;
									dateControl.Properties.Buttons.Clear();

								   
								}
							}
						}
						if(this._initColums.ContainsKey(column)&&personID.Length==0)
						{
							string[] values=_initColums[column] as string[];
							dateControl.SetValue(values[1],values[0]);
							dateControl.Enabled=false;
						}

						if(maxHeight<(50+j*30))
						{
							maxHeight = 50+j*30;
						}
						if(maxWidth<(dateControl.Right+20))
						{
							maxWidth=dateControl.Right+20;
						}
					}
					else
					{
						BizCommonButtonEditor control=new BizCommonButtonEditor();
						control.TableNameAndColName								= _tableName+"|"+column;
						control.Name											= "ed_"+column;
						control.StyleController									=this.styleController1			;
						control.ToolTipController								=this.toolTipController1		;
						lblColumnDesc.Width										=this._lableWidth;
						control.Width											=this._editorWidth;

						control.ToolTip											="请在此处填写"+lblColumnDesc.Text.TrimEnd(':')+"信息";
						control.TextChanged										+=new EventHandler(editor1_TextChanged);
						this.Controls.Add(lblColumnDesc);
						this.Controls.Add(control);
						lblColumnDesc.Location=new System.Drawing.Point(50+i*(this._lableWidth+50+this._editorWidth+30),50+j*30);
						
						control.Location=new System.Drawing.Point(lblColumnDesc.Right+20,50+j*30);
						control.UpLevelCode										=this._upLevelCode;
						if(this._initColums.ContainsKey(column)&&personID.Length==0)
						{
							string[] values=_initColums[column] as string[];
							control.SetValue(values[1],values[0]);
							control.Enabled=false;
						}
						string columnDispType = BizCommon.GetColDispType(_tableName, column);
						if (columnDispType == "CODE")
						{
							{
								if (personID != null && personID.Length > 0)
								{
									control.Enabled = false;
									control.Properties.Buttons.Clear();

								   
								}
							}
						}
						if(maxHeight<(50+j*30))
						{
							maxHeight = 50+j*30;
						}
						if(maxWidth<(control.Right+20))
						{
							maxWidth=control.Right+20;
						}
					}

					//控件创建结束
				}
			}

			this.PointToClient(new Point(0,0));
			this.Width = maxWidth+50;
			this.Height = maxHeight+150;
			System.Windows.Forms.Button btnOk=new Button();
			btnOk.AutoSize=true;
			if(personID.Length==0)
			{
				this.Text="添加"+des.TrimEnd('表');
				btnOk.Text="添加"+des.TrimEnd('表');
                
			}
			else
			{
				this.Text="更新"+des;
				btnOk.Text="更新"+des;
			}
			btnOk.Click+=new EventHandler(btn_Click);
			System.Windows.Forms.Button btnCancel=new Button();
			btnCancel.Text="取消";
			btnCancel.AutoSize=true;
			btnOk.Location=new Point((this.Width-btnOk.Width)/2-btnCancel.Width-10,this.Height-80);
			this.Controls.AddRange(new Control[]{btnOk});
			btnCancel.Location=new Point(btnOk.Right+25,btnOk.Top);
			btnCancel.Click+=new EventHandler(cacel_Click);
			this.Controls.AddRange(new Control[]{btnCancel});

		}

		public void LoadUI()
		{
			// && binds tighter than ||, so add mode always shows every column. DisplayColumns
			// narrows the form only when editing a record whose list is non-empty or whose column
			// string is not "*".
			if(_displayColumnsStr == "*" && _displayColumns.Count==0 || personID.Length == 0)
			{
				ShowAllColumnsCondition();
			}
			else
			{
				ShowPartlyColumns();
			}
		}

		private void editor_TextChanged(object sender, System.EventArgs e)
		{
			EditorValueChangedArg args=new EditorValueChangedArg();
			DateEdit dateEdit=sender as DateEdit;
			args.EditorType=typeof(DateEdit);
			// The column name is the editor's name with the "ed_" prefix removed, matching the
			// names given by the layout methods.
			args.ColumnName=dateEdit.Name.Replace("ed_","");
			this.OnEditorValueChange(sender,args);
		}

		private void editor1_TextChanged(object sender, System.EventArgs e)
		{
			EditorValueChangedArg args=new EditorValueChangedArg();
			BizCommonButtonEditor buttonedit=sender as BizCommonButtonEditor;

			args.EditorType=typeof(BizCommonButtonEditor);
			args.ColumnName=buttonedit.Name.Replace("ed_","");
			this.OnEditorValueChange(sender,args);
		}

		private void btn_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Button btn= sender as System.Windows.Forms.Button;
			// In add mode, a fresh row from the structure table takes the value of every editor
			// with non-blank text. Blank editors leave their column at the row's default.
			if(this.personID.Length==0)
			{
				//添加
				System.Data.DataRow row=table.NewRow();
				foreach(System.Data.DataColumn column in this.table.Columns)
				{
					System.Windows.Forms.Control[] Controls=this.Controls.Find("ed_"+column.ColumnName,true);
					if(Controls.Length >0)
					{
						if(BizCommon.GetColDispType(this._tableName,column.ColumnName)=="DATE" || BizCommon.GetColDispType(this._tableName,column.ColumnName)=="DATETIME")
						{
							DateEdit ed=Controls[0]as DateEdit;
							if(ed!=null)
							{
								Type type=BizCommon.GetSysteType(this._tableName,column.ColumnName);

								if(ed.Text!=null&&ed.Getvalue().ToString().Trim().Length>0)
								{
									object val=ed.Getvalue();
									// Each value is converted to the column's type from
									// BizCommon.GetSysteType before it is stored in the row.
									row[column.ColumnName]=Convert.ChangeType(val,type);
								}
							}
						}
						else
						{
							BizCommonButtonEditor ed=Controls[0]as BizCommonButtonEditor;
							if(ed!=null)
							{
								Type type=BizCommon.GetSysteType(this._tableName,column.ColumnName);
								
								if(ed.Text!=null&&ed.Getvalue()!=null&&ed.Getvalue().ToString().Trim().Length>0)
								{
									object val=ed.Getvalue();
									row[column.ColumnName]=Convert.ChangeType(val,type);
								}
							}
						}

					}
				}

				//更新数据
				try
				{


					// The row joins the table before either branch, so the dialog caller and the
					// insert service both see it in the Added state.
					this.table.Rows.Add(row);
					if(this._runAsDialog)
					{
						this._toAddedRow=row;
						this._toAddedTable=this.table;
						this.DialogResult=DialogResult.OK;
						this.Close();
					}
					else
					{

						// The whole table is sent together with the description, and only a result
						// of exactly 1 counts as success.
						int result= Convert.ToInt32(Cyroto.Services.Agent.CallService("Cyroto.BO.SystemToolsBO.dll","InsertData",this.table,this.des));
					
						if(result==1)
						{
							MessageBox.Show("添加成功!");
							_sucessful=true;
							// AcceptChanges marks the saved row Unchanged, so on the next click
							// the newly added row is the only one in the Added state.
							table.AcceptChanges();
							btn.Text="继续添加";
                            //column type 'CODE'|"GUID"
							foreach(System.Data.DataColumn column in this.table.Columns)
							{
								System.Windows.Forms.Control[] Controls=this.Controls.Find("ed_"+column.ColumnName,true);
								if(Controls.Length >0)
								{
									if(BizCommon.GetColDispType(this._tableName,column.ColumnName)=="DATE" || BizCommon.GetColDispType(this._tableName,column.ColumnName)=="DATETIME")
									{
									}
									else
									{
										BizCommonButtonEditor ed=Controls[0]as BizCommonButtonEditor;
										if(ed!=null)
										{
											if(BizCommon.GetColDispType(this._tableName,column.ColumnName).ToLower()== "guid")
											{
												string guid=Guid.NewGuid().ToString();
												ed.SetValue(guid,guid);
											}
											else if(BizCommon.GetColDispType(this._tableName,column.ColumnName).ToLower()=="code")
											{
												bool notFound=false;
												string nextCode=BizCommon.GetCodeColNextCode(this._tableName,column.ColumnName,this._upLevelCode,ref notFound);
												// When no next code is found, the editor keeps the
												// code that was just saved.
												if(!notFound)
												{
													ed.SetValue(nextCode,nextCode);
												}
											}
										}
									}

								}
							}

						}
						else
						{
							MessageBox.Show("添加失败!");
							this.table.Rows.Remove(row);
						}
					}
				}
				catch(System.Exception exc)
				{
					MessageBox.Show("异常:"+exc.Message);
					if(row.RowState==System.Data.DataRowState.Added)
					{
						this.table.Rows.Remove(row);
					}
				}


			}
			else
			{
				//更新
				if(this.updateTable.Rows.Count==0)
				{
					MessageBox.Show("更新失败!");
					return;
				}
				System.Data.DataRow row=this.updateTable.Rows[0];
                foreach (System.Data.DataColumn column in this.updateTable.Columns)
				{
					System.Windows.Forms.Control[] Controls=this.Controls.Find("ed_"+column.ColumnName,true);
					if(Controls.Length >0)
					{
						if(BizCommon.GetColDispType(this._tableName,column.ColumnName)=="DATE" || BizCommon.GetColDispType(this._tableName,column.ColumnName)=="DATETIME")
						{
							DateEdit ed=Controls[0]as DateEdit;
							if(ed!=null)
							{
								Type type=BizCommon.GetSysteType(this._tableName,column.ColumnName);

								if(ed.Text!=null&&ed.Getvalue().ToString().Trim().Length>0)
								{
									object val=ed.Getvalue();
									row[column.ColumnName]=Convert.ChangeType(val,type);
								}
								else
								{
									//清空的编辑框把该列置空
									row[column.ColumnName]=DBNull.Value;
								}
							}
						}
						else
						{
							BizCommonButtonEditor ed=Controls[0]as BizCommonButtonEditor;
							if(ed!=null)
							{
								Type type=BizCommon.GetSysteType(this._tableName,column.ColumnName);
								
								if(ed.Text!=null&&ed.Getvalue()!=null&&ed.Getvalue().ToString().Trim().Length>0)
								{
									object val=ed.Getvalue();
									row[column.ColumnName]=Convert.ChangeType(val,type);
								}
								else
								{
									//清空的编辑框把该列置空
									row[column.ColumnName]=DBNull.Value;
								}
							}
						}

					}
				}

				//更新数据
				try
				{




					if(this._runAsDialog)
					{
                        this._toUpdatedRow = row;
                        this._toUpdatedTable = updateTable;
						this.DialogResult=DialogResult.OK;
						this.Close();
					}
					else
					{

						// The whole fetched table goes to UpdateData. On any result other than 1
						// the form stays open for another try.
						int result= Convert.ToInt32(Cyroto.Services.Agent.CallService("Cyroto.BO.SystemToolsBO.dll","UpdateData",updateTable,this.des));
					
						if(result==1)
						{
							MessageBox.Show("更新成功!");
							_sucessful=true;

						}
						else
						{
							MessageBox.Show("更新失败!");
						}
					}
				}
				catch(System.Exception exc)
				{
					MessageBox.Show("异常:"+exc.Message);
				}


				
			}
			
		
		}
		/// <summary>
		/// 如果personID有值，则直接加载记录
		/// </summary>
		public void BindGrid()
		{
			if(personID.Length>0)
			{

				// Single quotes in the ID are doubled before it is placed inside the quoted filter
				// text.
				string condition="ID = '"+personID.Replace("'","''")+"'";
                DataSet set = Cyroto.Services.Agent.CallService("Cyroto.BO.SystemToolsBO.dll", "GetList", condition,
                    this._tableName) as DataSet;
                // Only the first table of the returned DataSet is used, and only its first row is
                // shown.
                this.updateTable = set.Tables[0];
				if(this.updateTable!=null && this.updateTable.Rows.Count>0)
				{
					System.Data.DataRow row= this.updateTable.Rows[0];
					
					foreach(System.Data.DataColumn column in this.updateTable.Columns)
					{
						System.Windows.Forms.Control[] controls = this.Controls.Find("ed_" + column.ColumnName, true);
						if (controls.Length > 0)
						{


							if (BizCommon.GetColDispType(this._tableName, column.ColumnName) == "DATE" || BizCommon.GetColDispType(this._tableName, column.ColumnName) == "DATETIME")
							{
								DateEdit editor = controls[0] as DateEdit;
								if (editor != null)
								{
									Type type = BizCommon.GetSysteType(TableName, column.ColumnName);
									BizCommon.RefType refType = BizCommon.GetRefType(this._tableName, column.ColumnName);
									// The DataRow indexer returns DBNull rather than null for an
									// empty field, so this test always passes and an empty field
									// shows as empty text.
									if (row[column.ColumnName] != null)
									{
										editor.Text = row[column.ColumnName].ToString();
									}
									// For every reference type other than Unit, SetValue then
									// replaces that text with the display text from
									// GetTextFromValue and passes the raw value as the second
									// argument.
									if (refType != BizCommon.RefType.Unit)
									{
										editor.SetValue(BizCommon.GetTextFromValue(this._tableName, column.ColumnName, row[column.ColumnName]), row[column.ColumnName].ToString());
									}
								}
							}
							else
							{
								BizCommonButtonEditor editor = controls[0] as BizCommonButtonEditor;

								if (editor != null)
								{
									Type type = BizCommon.GetSysteType(TableName, column.ColumnName);
									BizCommon.RefType refType = BizCommon.GetRefType(this._tableName, column.ColumnName);
									if (row[column.ColumnName] != null)
									{
										// PICTURE columns get a fixed caption together with the
										// raw value, instead of the value's string form.
										if (BizCommon.GetColDispType(this._tableName, column.ColumnName).Equals("PICTURE"))
										{
											editor.SetValue("图片",row[column.ColumnName]);
										}
										else
										{
											editor.Text = row[column.ColumnName].ToString();
										}
									}
									if (refType != BizCommon.RefType.Unit)
									{
										editor.SetValue(BizCommon.GetTextFromValue(this._tableName, column.ColumnName, row[column.ColumnName]), row[column.ColumnName].ToString());
									}




								}
							}
						}
					}
					
				}
			
			}
		}

		/// <summary>
		/// Creates the style and tooltip controllers given to every editor and sets the fixed
		/// dialog frame. The client size set here is replaced at load by the size the layout code
		/// computes.
		/// </summary>
		private void InitializeComponent()
		{
			this.styleController1 = new IS.VELVETO.WinUI.DataExpress.Editors.StyleController();
			this.toolTipController1 = new IS.VELVETO.WinUI.DataExpress.Common.ToolTipController();
			this.defaultLookAndFeel1 = new IS.VELVETO.WinUI.DataExpress.LookAndFeel.DefaultLookAndFeel();
			this.styleController2 = new IS.VELVETO.WinUI.DataExpress.Editors.StyleController();
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleController2)).BeginInit();
			this.SuspendLayout();
			// 
			// styleController1
			// 
			this.styleController1.BorderStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
			this.styleController1.ButtonsStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
			this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.styleController1.StyleBorder = new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("ControlStyleBorder", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((IS.VELVETO.WinUI.DataExpress.Common.StyleOptions)(((((((((IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.StyleEnabled | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseBackColor) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawEndEllipsis) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawFocusRect) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseFont) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseForeColor) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseHorzAlignment) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseImage) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseWordWrap) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseVertAlignment)), true, false, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Default, IS.VELVETO.WinUI.DataExpress.Common.VertAlignment.Center, null, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.ActiveCaption);
			// 
			// toolTipController1
			// 
			this.toolTipController1.Rounded = true;
			this.toolTipController1.ShowBeak = true;
			this.toolTipController1.Style = new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("ToolTip style");
			// 
			// defaultLookAndFeel1
			// 
			this.defaultLookAndFeel1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			// 
			// styleController2
			// 
			this.styleController2.BorderStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
			this.styleController2.ButtonsStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
			this.styleController2.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.styleController2.Style = new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("ControlStyle", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((IS.VELVETO.WinUI.DataExpress.Common.StyleOptions)(((((((((IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.StyleEnabled | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseBackColor) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawEndEllipsis) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawFocusRect) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseFont) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseForeColor) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseHorzAlignment) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseImage) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseWordWrap) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseVertAlignment)), true, false, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, IS.VELVETO.WinUI.DataExpress.Common.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText);
			this.styleController2.StyleBorder = new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("ControlStyleBorder", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((IS.VELVETO.WinUI.DataExpress.Common.StyleOptions)(((((((((IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.StyleEnabled | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseBackColor) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawEndEllipsis) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawFocusRect) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseFont) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseForeColor) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseHorzAlignment) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseImage) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseWordWrap) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseVertAlignment)), true, false, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Default, IS.VELVETO.WinUI.DataExpress.Common.VertAlignment.Center, null, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.Control);
			// 
			// FrmInsertOrUpdate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(767, 545);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FrmInsertOrUpdate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleController2)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
