/*
 * Builds a data-entry form at run time and writes its values as one record of the table named by
 * TableName. LayoutControls places a label and a button editor for each name in DisplayColumns,
 * then one more pair for each '@OUTERCOL' row of GridViewSet's second table, two pairs per row,
 * and sizes the form and its OK and Cancel buttons to fit. ShowDialogEx and ShowEx run that layout
 * before showing the form, so DisplayColumns, TableName and the other settings must be assigned
 * first. On OK, btnOk_Click checks the required, unique and outer fields, then inserts through
 * Save or updates through UpdateData, depending on SaveOrderByID. The canClose flag lets the form
 * close only through Cancel or that OK path, and Save also prepares the outer-field rows exposed
 * by OutViewSet. ShowDialogEx(DataRow, StringCollection) opens it on an existing row, to update it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using IS.VELVETO.WinUI.DataExpress.Editors;
using System.Diagnostics;
using System.Collections;
using System.Drawing;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Services;


namespace Cyroto.Client.BizUIS.Dialogs
{
	/// <summary>
	/// 对话框
	/// </summary>
	public partial class DlgSaveBasic : Form
	{
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// DlgSaveBasic_FormClosing reads this flag and cancels every close request while it is
        /// false, so the form closes only after btnCancle_Click or btnOk_Click set it true.
        /// </summary>
        bool canClose = false;


        /// <summary>
        /// 输出的视图DataSet
        /// </summary>
        private DataSet _OutViewSet = null;

        

		/// <summary>
		/// 构造函数
		/// </summary>
		public DlgSaveBasic()
		{
			InitializeComponent();
            // Hooked here so every close goes through the canClose check, including the Close()
            // calls made from code.
            this.FormClosing += new FormClosingEventHandler(DlgSaveBasic_FormClosing);
            this.Text = "数据保存对话框";
		}

        void DlgSaveBasic_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close attempted before canClose is true is refused and the form stays open.
            if (!canClose)
            {
                e.Cancel = true;
            }
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// 页面布局
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.ControlBox = false;
            this.Name = "DlgSaveBasic";
            this.Text = "保存";
            this.ResumeLayout(false);
        }

		

        /// <summary>
        /// 输出的视图DataSet
        /// </summary>
        public DataSet OutViewSet
        {
            get
            {
                return _OutViewSet;
            }
        }

        /// <summary>
        /// Holds the result of the last Save or UpdateData call made by btnOk_Click, and stays
        /// false until one succeeds.
        /// </summary>
        bool _isSucessed = false;

        /// <summary>
        /// 是否保存成功
        /// </summary>
        public bool IsSucessed
        {
            get
            {
                return _isSucessed;
            }
        }

        /// <summary>
        /// 待显示的列
        /// </summary>
        protected StringCollection _DisplayColumns = null;

        /// <summary>
        /// 添加到EditDS里面的数据
        /// </summary>
        protected StringCollection _ColumnValues = null;

        /// <summary>
        /// 待显示的列
        /// </summary>
        public StringCollection DisplayColumns
        {
            get
            {
                return _DisplayColumns; ;
            }
            set
            {
                _DisplayColumns = value;
            }
        }

        /// <summary>
        /// Keys are column names and values are the descriptions shown in warnings; CheckCanSave
        /// and CheckCopySave test only keys that have an editor named "editor" plus the key.
        /// </summary>
        private Dictionary<string, string> _NotNullColumns = new Dictionary<string, string>();
        private Dictionary<string, string> _NotCopyColumns = new Dictionary<string, string>();

        private StringCollection _OuterColumns = new StringCollection();

        /// <summary>
        /// 非空列
        /// </summary>
        public Dictionary<string, string> NotNullColumns
        {
            get { return _NotNullColumns; }
            set { _NotNullColumns = value; }
        }

        /// <summary>
        /// 不能重复列
        /// </summary>
        public Dictionary<string, string> NotCopyColumns
        {
            get { return _NotCopyColumns; }
            set { _NotCopyColumns = value; }
        }

        /// <summary>
        /// 添加到EditDS里面的数据，与DisplayColumns对应
        /// </summary>
        public StringCollection ColumnValues
        {
            get
            {
                return _ColumnValues; ;
            }
            set
            {
                _ColumnValues = value;
            }
        }

        /// <summary>
        /// 外部字段，与DisplayColumns对应
        /// </summary>
        public StringCollection OuterColumns
        {
            get
            {
                return _OuterColumns; ;
            }
            set
            {
                _OuterColumns = value;
            }
        }

        /// <summary>
        /// 存值与对话框上没有联系的字段
        /// </summary>
        private bool _HaveOtherEditors = false;

        /// <summary>
        /// 存值与对话框上没有联系的字段
        /// </summary>
        public bool HaveOtherEditors
        {
            get
            {
                return _HaveOtherEditors;
            }
            set
            {
                _HaveOtherEditors = value;
            }
        }

        /// <summary>
        /// These column values are written into the record after the displayed ones, so an entry
        /// here overrides an editor value for the same column; an ID entry also supplies the
        /// record's ID in Save.
        /// </summary>
        Hashtable _notDispColNameAndValue = null;

        /// <summary>
        /// 非显示列名列值
        /// </summary>
        [Browsable(false)]
        public Hashtable NotDispColNameAndValue
        {
            get { return _notDispColNameAndValue; }
            set { _notDispColNameAndValue = value; }
        }

        /// <summary>
        /// When this is null or empty, the next OK inserts a new record; otherwise OK updates the
        /// record with this ID. An insert that succeeds fills it with the new record's ID.
        /// </summary>
        string _saveOrderByID = null;

        /// <summary>
        /// 保存之后的id
        /// </summary>
        [Browsable(false)]
        public string SaveOrderByID
        {
            get { return _saveOrderByID; }
            set { _saveOrderByID = value; }
        }


        /*****************************************自定义****************************************************/

        int _topSpace = 20;
        int _leftSpace = 20;
        int _controlSpace = 8;
        int _colControlCount = 10;

        int labelWidth = 70;

        /// <summary>
        /// Copied into the Enabled state of each editor that SetColDefaultValue fills, so false
        /// locks the defaulted values.
        /// </summary>
        bool defaultValueModify = true;

        string _ModeID = "";

        bool _isRunDialog;
        /// <summary>
        /// 是否运行对话框
        /// </summary>
        [Browsable(true)]
        [Category("自定义")]
        public bool IsRunDialog
        {
            set { _isRunDialog = value; }
        }

        string _tableName;
        /// <summary>
        /// 表名
        /// </summary>
        [Browsable(true)]
        [Category("自定义")]
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        /// <summary>
        /// 顶距
        /// </summary>
        [Browsable(true)]
        [Category("自定义")]
        public int TopSpace
        {
            get { return _topSpace; }
            set { _topSpace = value; }
        }

        /// <summary>
        /// 左距
        /// </summary>
        [Browsable(true)]
        [Category("自定义")]
        public int LeftSpace
        {
            get { return _leftSpace; }
            set { _leftSpace = value; }
        }

        /// <summary>
        /// 控件间距
        /// </summary>
        [Browsable(true)]
        [Category("自定义")]
        public int ControlSpace
        {
            get { return _controlSpace; }
            // Values below 1 are rejected, which keeps at least one pixel between each label and
            // its editor.
            set { if (value < 1) { throw new Exception("大哥两个控件之间距离太短了吧！"); } _controlSpace = value; }
        }

        /// <summary>
        /// 一列Control数个数
        /// </summary>
        [Browsable(true)]
        [Category("自定义")]
        public int ColumnControlCount
        {
            get { return _colControlCount; }
            set { _colControlCount = value; }
        }

        /// <summary>
        /// Label的宽度
        /// </summary>
        public int LabelWidth
        {
            get { return labelWidth; }
            set { if (value < 0) labelWidth = 70; labelWidth = value; }
        }


        /// <summary>
        /// 添加数据时，值为默认值的列是否能够修改
        /// </summary>
        public bool DefaultVelueModify
        {
            get { return this.defaultValueModify; }
            set { this.defaultValueModify = value; }
        }

        /// <summary>
        /// 模式ID
        /// </summary>
        public string ModeID
        {
            get { return _ModeID; }
            set { _ModeID = value; }
        }

        private DataSet _GridViewSet;
        /// <summary>
        /// 当前表配置视图数据集
        /// </summary>
        public DataSet GridViewSet
        {
            get
            {
                // Loaded on first read unless a caller assigned one; later reads return the same
                // instance, so rows imported by LayoutControls stay visible to btnOk_Click and
                // Save.
                if (_GridViewSet == null)
                {
                    _GridViewSet = BizCommon.GetGridViewSet();
                }
                return _GridViewSet;
            }
            set
            {
                _GridViewSet = value;
            }
        }


        /// <summary>
        /// 显示窗口
        /// </summary>
        /// <returns></returns>
        public DialogResult ShowDialogEx(DataTable DefaultValueDataTable)
        {
            // The layout must run before RequierSet and ShowDialog so that the form is sized to
            // its editors before it appears.
            this.InitilizeControls(DefaultValueDataTable);
            this.RequierSet();
            return this.ShowDialog();
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        /// <returns></returns>
        public DialogResult ShowEx(DataTable DefaultValueDataTable)
        {
            this.InitilizeControls(DefaultValueDataTable);
            this.RequierSet();
            this.Show();
            // Runs the OK path at once with whatever the layout and defaults put into the editors,
            // so no user input is awaited. The return value is OK whatever the outcome; callers
            // read the outcome from IsSucessed.
            this.btnOk_Click(new object(), new EventArgs());
            // This close gets past FormClosing only if btnOk_Click set canClose, that is, only if
            // it got past its checks; otherwise the form stays shown.
            this.Close();
            return DialogResult.OK;
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        /// <returns></returns>
        public DialogResult ShowDialogEx()
        {
            
            this.InitilizeControls(null);
            this.RequierSet();
            return this.ShowDialog();
        }


        /// <summary>
        /// 修改一行：各列带入该行的值，Columns 中的列可改，保存时更新该行；文件列不带入，保存时保持原值。
        /// 没有选中行时不打开
        /// </summary>
        public DialogResult ShowDialogEx(DataRow Row, StringCollection Columns)
        {
            if (Row == null)
            {
                return DialogResult.Cancel;
            }
            this.UpdateRow = Row;
            this._saveOrderByID = Row["ID"].ToString();
            this.InitilizeControls(null);
            foreach (string colName in this._DisplayColumns)
            {
                BizCommonButtonEditor editor = (BizCommonButtonEditor)this.Controls.Find("editor" + colName, true)[0];
                editor.Value = Row[colName] is byte[] ? null : Row[colName];
                if (!Columns.Contains(colName))
                {
                    editor.Enabled = false;
                }
            }
            this.RequierSet();
            return this.ShowDialog();
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        /// <returns></returns>
        public DialogResult ShowDialogEx(ref bool isSucced)
        {
            this.InitilizeControls(null);
            this.RequierSet();
            DialogResult result = this.ShowDialog();
            // Read after the modal loop ends, so it reflects the last save attempt made while the
            // dialog was open.
            isSucced = this._isSucessed;
            return result;
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        /// <param name="DefaultValueDataTable">默认值表</param>
        public virtual void InitilizeControls(DataTable DefaultValueDataTable)
        {
            // The editors must exist before defaults are applied, because SetColDefaultValue finds
            // them by name.
            this.LayoutControls();

            if (DefaultValueDataTable != null)
            {
                SetColDefaultValue(DefaultValueDataTable);
            }
        }

        /// <summary>
        /// Only window settings change here: the form opens centred, and when IsRunDialog was set
        /// true it becomes a fixed dialog with no minimize or maximize box.
        /// </summary>
        private void RequierSet()
        {
            /************设置运行相关设置************/
            this.StartPosition = FormStartPosition.CenterScreen;
            if (_isRunDialog)
            {
                this.MinimizeBox = false;
                this.MaximizeBox = false;
                this.FormBorderStyle = FormBorderStyle.FixedDialog;
            }
        }

        /// <summary>
        /// 布局控件
        /// </summary>
        public virtual void LayoutControls()
        {
            int countInLine = 1;
            int height = this._topSpace + this._topSpace;
            int width = this._leftSpace + this._leftSpace;

            int top = _topSpace;
            int left = _leftSpace;

            int bottom = TopSpace;

            int maxHeight = 0;
            int maxWidth = 0;
            int maxLeft = 0;

            int maxBottom = 0;

            int labelLeft = 0;

            int col = 0;
            

            // This throws if DisplayColumns was never assigned. Each display column gets a label
            // and an editor; even positions (col 0, 2, 4) start a row at the left margin, and odd
            // positions sit to the right of the previous editor.
            for (int i = 0; i < this._DisplayColumns.Count; i++)
            {
                string colName = this._DisplayColumns[i];
                object colValue = DBNull.Value;
                // ColumnValues is matched by index and may be null or shorter than DisplayColumns;
                // a missing entry leaves the editor value as DBNull.
                try
                {
                    colValue = this.ColumnValues[i];
                }
                catch
                {
                }

                Label colLable = new Label();
                BizCommonButtonEditor colEditor = new BizCommonButtonEditor();

                

                string colDesc = BizCommon.GetColDesc(this._tableName, colName);
                colLable.Width = this.labelWidth;
                colLable.Name = "lable" + colName;
                colLable.Text = colDesc + "：";
                

                // Rows are 24 pixels apart, starting at 8. With default spacing and label width
                // 70, col 0 puts its label at (20, 8) and its 170-wide editor at x 98, ending at
                // 268. Col 1 then puts its label at 268 + 16 = 284 and its editor at 362, and col
                // 2 moves down to (20, 32).
                if (col%2 == 0)
                {
                    left = this._leftSpace;
                    top = maxHeight * 24 + 8;
                }
                else
                {
                    left = labelLeft + 16;
                    top = maxHeight * 24 + 8;
                }
                
                colLable.Location = new Point(left, top);


                this.Controls.Add(colLable);


                colEditor.Value = colValue;
                colEditor.Width = 170;
                colEditor.Name = "editor" + colName;
                colEditor.ToolTip = "请在此处填写" + colDesc + "内容";
                colEditor.TableNameAndColName = _tableName + "|" + colName;
                // The editor starts one control gap to the right of its label.
                colEditor.Location = new Point(colLable.Right + this._controlSpace, top);
                this.Controls.Add(colEditor);

                // Only the left-hand editor's right edge is kept, because it gives the x position
                // for the next odd column.
                if (col % 2 == 0)
                {
                    labelLeft = colEditor.Right;
                }
                

                // The form width and height follow the furthest editor edge plus twice the margin;
                // with the two editors above, the width is 532 + 40 = 572.
                if ((colEditor.Right + this._leftSpace + this._leftSpace) > maxWidth)
                {
                    maxWidth = colEditor.Right + this._leftSpace + this._leftSpace;
                }

                if ((colEditor.Bottom + this._topSpace + this._topSpace) > maxBottom)
                {
                    maxBottom = colEditor.Bottom + this._topSpace + this._topSpace;
                }
                
                width = maxWidth;
                height = maxBottom;

                // The row counter advances only after an odd column, so two editors share each
                // row.
                if (col % 2 == 1)
                {
                    maxHeight++;
                }
                col++;
            }

            // Extra column definitions for ModeID are merged into GridViewSet. Any whose
            // COLLONGEXP is already present is skipped, so repeated layouts add no duplicates.
            if (this.HaveOtherEditors)
            {
                DataSet set = BizCommon.GetGridViewSet(this.ModeID,true);
                DataRow[] rows = set.Tables[1].Select("COLTYPE <> '@TRUECOL'");
                for (int i = 0; i < rows.Length; i++)
                {
                    string colName = rows[i]["COLLONGEXP"].ToString();
                    DataRow[] searchRow = GridViewSet.Tables[1].Select("COLLONGEXP = '" + colName + "'");
                    if (searchRow.Length == 0)
                    {
                        GridViewSet.Tables[1].ImportRow(rows[i]);
                    }
                }
            }
            // Outer fields continue the same two-per-row grid after the display columns, ordered
            // by INDEX. Their editors are named with the OutEditor_ prefix, so the required and
            // duplicate checks, which look for "editor" names, never see them.
            DataRow[] outrows = GridViewSet.Tables[1].Select("COLTYPE = '@OUTERCOL'","INDEX");
            for (int i = 0; i < outrows.Length; i++)
            {
                string colName = outrows[i]["COLLONGEXP"].ToString();
                string colDesc = outrows[i]["COLDESC"].ToString();
                string colType = outrows[i]["DATATYPE"].ToString();
                Label colLable = new Label();
                BizCommonButtonEditor colEditor = new BizCommonButtonEditor();

                colLable.Width = this.labelWidth;
                colLable.Name = "OutLabel_" + colName;
                colLable.Text = colDesc + "：";


                if (col % 2 == 0)
                {
                    left = this._leftSpace;
                    top = maxHeight * 24 + 8;
                }
                else
                {
                    left = labelLeft + 16;
                    top = maxHeight * 24 + 8;
                }

                colLable.Location = new Point(left, top);


                this.Controls.Add(colLable);

                colEditor.Width = 170;
                colEditor.Name = "OutEditor_" + colName;
                colEditor.ToolTip = "请在此处填写" + colDesc + "内容";
                colEditor.TableNameAndColName = "";
                colEditor.Location = new Point(colLable.Right + this._controlSpace, top);
                // The DATATYPE text is kept in Tag so that editor_LostFocus can check what the
                // user types.
                colEditor.Tag = colType;


                // The editor's buttons are removed, leaving it as plain text entry.
                colEditor.Properties.Buttons.Clear();
                colEditor.LostFocus += new EventHandler(editor_LostFocus);
                this.Controls.Add(colEditor);



                top = _controlSpace + colLable.Bottom;
                bottom = bottom > top ? bottom : top;
                if (countInLine == this._colControlCount)
                {
                    left = _controlSpace + colEditor.Right;
                    top = _topSpace;
                }

                if (col % 2 == 0)
                {
                    labelLeft = colEditor.Right;
                }


                if ((colEditor.Right + this._leftSpace + this._leftSpace) > maxWidth)
                {
                    maxWidth = colEditor.Right + this._leftSpace + this._leftSpace;
                }

                if ((colEditor.Bottom + this._topSpace + this._topSpace) > maxBottom)
                {
                    maxBottom = colEditor.Bottom + this._topSpace + this._topSpace;
                }

                width = maxWidth;
                height = maxBottom;

                if (col % 2 == 1)
                {
                    maxHeight++;
                }
                col++;
            }

            // 32 pixels are added below the last editor to make room for the button row.
            height += 32;


            this.Width = width;
            this.Height = height;
            

            /****************添加按钮*******************/
            Button btnCancel = new Button();
            btnCancel.Text = "取消(&C)";
            // AcceptButton and CancelButton send Enter and Esc to the OK and Cancel handlers.
            this.CancelButton = btnCancel;
            btnCancel.Click += new EventHandler(btnCancle_Click);
            // Cancel sits against the right side, inset by twice the margin and 32 pixels above
            // the form's bottom. With the default 75 by 23 button and a 572-wide form, its x is
            // 572 - 40 - 75 = 457.
            btnCancel.Location = new Point(width - _leftSpace - _leftSpace - btnCancel.Width, this.Height - 32 - btnCancel.Height);
            this.Controls.Add(btnCancel);

            Button btnOK = new Button();
            // 子类（104 的 DlgSave）按名称 btnOk 找到它，在其左侧加按钮
            btnOK.Name = "btnOk";
            btnOK.Text = "确定(&O)";
            this.AcceptButton = btnOK;
            btnOK.Click += new EventHandler(btnOk_Click);
            // OK sits to the left of Cancel on the same line, one control gap away.
            btnOK.Location = new Point(btnCancel.Left - _controlSpace - btnOK.Width, btnCancel.Top);
            this.Controls.Add(btnOK);

            


        }

        #region 输出字段的类型检查

        private void editor_LostFocus(object sender, EventArgs e)
        {
            BizCommonButtonEditor editor = sender as BizCommonButtonEditor;
            // Only outer editors carry a Tag, so any other editor returns at once.
            if (editor.Tag == null)
            {
                return;
            }
            string colType = editor.Tag.ToString();
            if (colType == "")
            {
                return;
            }
            string colValue = editor.Text;
            // typeof(double).ToString() is "System.Double", so the check applies only when
            // DATATYPE holds that full type name. Text that does not parse triggers a warning and
            // is replaced by 0.
            if (colType == typeof(double).ToString())
            {
                try
                {
                    double v = double.Parse(editor.Text);
                }
                catch
                {
                    MessageBox.Show("您需要输入数字型的内容！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                    editor.Text = "0";
                    return;
                }
            }
            // The same check applies for "System.DateTime"; text that does not parse is replaced
            // by the current date and time in the local format.
            if (colType == typeof(DateTime).ToString())
            {
                try
                {
                    DateTime v = DateTime.Parse(editor.Text);
                }
                catch
                {
                    MessageBox.Show("您需要输入日期型的内容！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    editor.Text = DateTime.Now.ToString();
                }
            }
        }
        #endregion

        /// <summary>
        /// 文本输入变化检验
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editor_TextChanged(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// 取消对话框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancle_Click(object sender, EventArgs e)
        {
            // canClose is set before Close so that FormClosing lets this close through.
            this.canClose = true;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 正在编辑的行：修改时为该行，设默认值时为各列的默认值
        /// </summary>
        public DataRow UpdateRow;

        /// <summary>
        /// 为输入列设置默认值
        /// </summary>
        /// <param name="dt"></param>
        public void SetColDefaultValue(DataTable dt)
        {
            DataTable values = new DataTable();
            foreach (DataRow row in dt.Rows)
                if (!values.Columns.Contains(row[0].ToString()))
                    values.Columns.Add(row[0].ToString());
            UpdateRow = values.NewRow();
            foreach (DataRow row in dt.Rows)
                UpdateRow[row[0].ToString()] = row[2];
            try
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Each row gives a column name in its first cell and two values for SetValue
                    // in the next two. When no editor has that name, Find returns an empty array
                    // and indexing it throws. The catch then ends the loop, and the remaining rows
                    // are not applied.
                    BizCommonButtonEditor editor = this.Controls.Find("editor" + row[0].ToString(), true)[0] as BizCommonButtonEditor;
                    if (editor != null)
                    {
                        editor.SetValue(row[1].ToString(), row[2].ToString());
                        ((BaseEdit)editor).Enabled = defaultValueModify;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the trace output; the dialog still opens.
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        public virtual bool Save(out string tid)
        {
            

            // The row is built from the table structure, so every column name used below must
            // exist in the table or the indexer throws.
            DataTable dt = DACClient.GetTableStruct(_tableName);
            DataRow row = dt.NewRow();

            // The ID comes from NotDispColNameAndValue when it holds an ID key. Otherwise a new
            // GUID string is made and written to the row. Either way, tid returns the ID to the
            // caller.
            if (_notDispColNameAndValue != null)
            {
                if (!_notDispColNameAndValue.ContainsKey("ID") && 
                    !_notDispColNameAndValue.ContainsKey("id") &&
                    !_notDispColNameAndValue.ContainsKey("Id")  &&
                    !_notDispColNameAndValue.ContainsKey("iD"))
                {
                    tid = Guid.NewGuid().ToString();
                    row["ID"] = tid;
                }
                else
                {
                    tid = (string)this.NotDispColNameAndValue["ID"];
                }                
            }
            else
            {
                tid = Guid.NewGuid().ToString();
                row["ID"] = tid;
            }
            
            foreach (string colName in this._DisplayColumns)
            {
                // A column named Mode must not be blank after trimming; if it is, the save stops
                // with a warning before anything is written.
                if (colName == "Mode")
                {
                    string mode = (((BizCommonButtonEditor)this.Controls.Find("editor" + colName, true)[0]).Getvalue()).ToString().Trim();
                    if (mode == string.Empty)
                    {
                        MessageBox.Show("模板名称不能为空！","提示 ",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                        return false;
                    }
                }
                
                // Find also searches child controls, and [0] assumes the editor exists, which
                // holds for columns laid out from DisplayColumns.
                row[colName] = ((BizCommonButtonEditor)this.Controls.Find("editor" + colName,true)[0]).Getvalue();
            }
            // These values are written after the display columns, so they win for any column name
            // the two share.
            if (_notDispColNameAndValue != null)
            {
                if (_notDispColNameAndValue.Count > 0)
                {
                    foreach (DictionaryEntry de in _notDispColNameAndValue)
                    {
                        row[de.Key.ToString()] = de.Value;
                    }
                }
            }
            

            dt.Rows.Add(row);
            // A positive count from DACClient.Update counts as success; zero makes Save return
            // false and nothing else runs.
            int result = DACClient.Update(dt);
            if (result > 0)
            {
                dt.AcceptChanges();

                //判断是否有外部字段没有值的数据
                string safeTid = tid == null ? null : tid.Replace("'", "''");
                // Single quotes in the ID were doubled before it went into this SQL text, so an ID
                // a'b becomes a''b.
                string outSql = "select ID,COLNAME,COLVALUE,DATAID,OFMODE,OFSHEET,CELLROW,CELLCOLUMN,SCTS,SCUS,SCST,SCCT,SCAP from BIZ_CDR_OUTVIEWDATA " +
                                " WHERE DATAID = '" + safeTid + "'";
                DataSet outSet = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { outSql });

                // Outer-field rows are built only when none exist yet for this record. Each
                // '@OUTERCOL' column gets one row in INDEX order, holding the editor's Value, the
                // record ID, the current user, the local site and time, the ModeID, an empty
                // sheet, and -1 for cell row and column.
                if (outSet.Tables[0].Rows.Count == 0)
                {
                    DataRow[] outrows = GridViewSet.Tables[1].Select("COLTYPE = '@OUTERCOL'", "INDEX");
                    foreach (DataRow colRow in outrows)
                    {
                        string colName = colRow["COLLONGEXP"].ToString();
                        DataRow newRow = outSet.Tables[0].NewRow();
                        newRow["ID"] = System.Guid.NewGuid().ToString();
                        newRow["COLNAME"] = colName;
                        string editorName =  "OutEditor_" + colName;
                        // Controls[name] looks only at the form's direct children, which is where
                        // LayoutControls put the outer editors; when the editor is missing,
                        // COLVALUE stays unset.
                        BizCommonButtonEditor editor = (BizCommonButtonEditor)this.Controls[editorName];
                        if (editor != null)
                        {
                            newRow["COLVALUE"] = editor.Value;
                        }
                        newRow["DATAID"] = tid;
                        newRow["SCUS"] = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
                        newRow["SCST"] = BizCommon.GetLocalSite();
                        newRow["SCTS"] = DateTime.Now;
                        newRow["OFMODE"] = this.ModeID;
                        newRow["OFSHEET"] = "";
                        newRow["CELLROW"] = -1;
                        newRow["CELLCOLUMN"] = -1;

                        outSet.Tables[0].Rows.Add(newRow);
                    }
                    // The prepared rows are only exposed through OutViewSet, not written back.
                    _OutViewSet = outSet;
                }


                return true;
            }
            else
            {
                return false;
            }

            
        }

        /// <summary>
        /// 编辑数据保存
        /// </summary>
        /// <param name="tid">要更新的id</param>
        /// <returns></returns>
        public virtual bool UpdateData(string tid)
        {
            // Quotes are doubled as in Save before the ID is placed in the query text.
            string safeTid = tid == null ? null : tid.Replace("'", "''");
            string sql = "select * from " + this._tableName + " where ID='" + safeTid + "'";
            DataTable dt = DACClient.GetDataTable(sql);
            // When no record matches, the update fails, and btnOk_Click reports that as an
            // unsuccessful save.
            if (dt == null || dt.Rows.Count == 0) return false;
            foreach (string colName in this._DisplayColumns)
            {
                // Editor values are stored as they are, as Save stores them; an editor holding no
                // value (a file column the edit did not bring in) leaves the column as it was.
                object value = ((BizCommonButtonEditor)this.Controls.Find("editor" + colName, true)[0]).Getvalue();
                if (value != null)
                {
                    dt.Rows[0][colName] = value;
                }
            }
            if (_notDispColNameAndValue != null)
            {
                if (_notDispColNameAndValue.Count > 0)
                {
                    foreach (DictionaryEntry de in _notDispColNameAndValue)
                    {
                        // Values that are not displayed are also stored as text, and they override
                        // display columns with the same name.
                        dt.Rows[0][de.Key.ToString()] = de.Value.ToString();
                    }
                }
            }
            // As in Save, only a positive update count counts as success.
            int result = DACClient.Update(dt);
            if (result > 0)
            {
                dt.AcceptChanges();
                // 列表中的这一行（ShowDialogEx 传入的 UpdateRow）换成所存的值，列表及其导出随即显示修改
                if (this.UpdateRow != null && this.UpdateRow.Table.Columns.Contains("ID") && this.UpdateRow["ID"].ToString() == tid)
                {
                    foreach (DataColumn column in this.UpdateRow.Table.Columns)
                        if (dt.Columns.Contains(column.ColumnName))
                            this.UpdateRow[column] = dt.Rows[0][column.ColumnName];
                    this.UpdateRow.AcceptChanges();
                }
                return true;
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        /// 检查是否能够保存
        /// </summary>
        /// <returns></returns>
        private bool CheckCanSave()
        {
            // The keys are copied to an array first, and the loop stops at the first required
            // column whose editor is empty.
            string[] keys = new string[this.NotNullColumns.Count];
            this.NotNullColumns.Keys.CopyTo(keys,0);

            for (int i = 0; i < keys.Length; i++)
            {
                string colName = keys[i];
                string colDesc = this.NotNullColumns[colName];
                string editorName = "editor" + colName;
                // A column with no editor of that name on the form is skipped, so a required
                // column that was never displayed never blocks saving.
                if (this.Controls.ContainsKey(editorName))
                {
                    if (this.Controls[editorName] is BizCommonButtonEditor)
                    {
                        BizCommonButtonEditor editor = this.Controls[editorName] as BizCommonButtonEditor;
                        object val = editor.Getvalue();
                        // Null and the empty string both count as missing; a single space does
                        // not.
                        if(val == null || val.ToString() == "")
                        {
                            MessageBox.Show("请填写完整\"" + colDesc + "\"的值，然后保存！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        private bool CheckCopySave()
        {
            string[] keys = new string[this.NotCopyColumns.Count];
            this.NotCopyColumns.Keys.CopyTo(keys, 0);

            for (int i = 0; i < keys.Length; i++)
            {
                string colName = keys[i];
                string colDesc = this.NotCopyColumns[colName];
                string editorName = "editor" + colName;
                if (this.Controls.ContainsKey(editorName))
                {
                    if (this.Controls[editorName] is BizCommonButtonEditor)
                    {
                        BizCommonButtonEditor editor = this.Controls[editorName] as BizCommonButtonEditor;
                        object val = editor.Getvalue();
                        // Empty values are not checked, so several records may leave this column
                        // blank.
                        if (val != null && val.ToString() != "")
                        {
                            //去数据库查找id
                            string sql = "select id from " + this.TableName + " where " + colName + " = '" + val.ToString().Replace("'", "''") + "'";
                            // Any non-null scalar other than the record being updated means a row
                            // with the same value already exists in TableName. The value's quotes
                            // were doubled first, so a'b is searched as a''b.
                            object objResult = DACClient.ExcuteScalar(sql);
                            if (objResult != null && objResult.ToString() != this._saveOrderByID)
                            {
                                MessageBox.Show("请重新填写\"" + colDesc + "\"的值，该值已经存在！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 点击确定执行数据保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void btnOk_Click(object sender, EventArgs e)
        {
            // The checks run in order: required, then duplicate, then outer fields. Each failure
            // leaves canClose false, so the form stays open for correction.
            if (!this.CheckCanSave())
            {
                this.canClose = false;
                return;
            }

            if (!this.CheckCopySave())
            {
                this.canClose = false;
                return;
            }

            bool canSave = true;

            // Any outer editor whose Value is null or DBNull counts as unfilled; the first one
            // found is enough to trigger the prompt.
            DataRow[] outrows = GridViewSet.Tables[1].Select("COLTYPE = '@OUTERCOL'", "INDEX");
            for (int i = 0; i < outrows.Length; i++)
            {
                string colName = outrows[i]["COLLONGEXP"].ToString();
                string editorName = "OutEditor_" + colName;
                BizCommonButtonEditor editor = (BizCommonButtonEditor)this.Controls[editorName];
                if (editor != null)
                {
                    object val = editor.Value;
                    if (val == null || val == System.DBNull.Value)
                    {
                        canSave = false;
                        break;
                    }
                }
            }
            if (!canSave)
            {
                DialogResult result = MessageBox.Show("有字段没有填写，是否继续保存？点击“是”继续操作，点击“否”重新填写后保存！", "提示", MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                // Any answer other than Yes returns the user to editing.
                if (result != DialogResult.Yes)
                {
                    this.canClose = false;
                    return;
                }
            }


            // The close flag is set before the save runs, so the closes below go through
            // FormClosing. The OK result is given only with a save that succeeded (giving it closes
            // a modal dialog): after a save that failed or threw, the dialog stays open to be
            // corrected and confirmed again.
            this.canClose = true;
            // An empty SaveOrderByID means insert. Save's new ID is kept only once the record is
            // saved, so a later OK on the same dialog updates that record, and an OK after a save
            // that failed (or threw) tries a fresh insert.
            if (String.IsNullOrEmpty(this._saveOrderByID))
            {
                string newID;
                this._isSucessed = this.Save(out newID);
                if (!this._isSucessed)
                {
                    MessageBox.Show("保存不成功，请检查您输入的数据！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    this._saveOrderByID = newID;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            else
            {
                // A preset ID sends the editor values to the existing record instead of creating
                // one.
                this._isSucessed = this.UpdateData(this._saveOrderByID);
                if (!this._isSucessed)
                {
                    MessageBox.Show("保存不成功，请检查您输入的数据！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }
    }
}
