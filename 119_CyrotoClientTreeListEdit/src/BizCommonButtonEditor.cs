/*
 * Extends the library's ButtonEdit into an editor that shapes itself to one table column.
 * Assigning TableNameAndColName splits it into table and column, asks BizCommon for the column's
 * display type and reference expression, and rebuilds the editor buttons. That rebuild can also
 * preset a value such as the current time, a next code, zero or a new GUID. Button clicks then
 * open the dialog that fits the type (boolean, date, image file or viewer, dictionary or
 * related-table browser) and store a display text plus an underlying value through SetValue. On
 * validation the text is checked against the pattern chosen by ValidateType. InitGuid and
 * UpLevelCode are read while TableNameAndColName is assigned, so they must be set before it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using IS.VELVETO.WinUI.DataExpress.Editors.Drawing;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using Cyroto.Client.BizUI;
using Cyroto.Client.TreeListEdit;
using Cyroto.Common.Encoder;


namespace Cyroto.Client.TreeListEdit
{
	/// <summary>
	/// BizCommonButtonEditor 的摘要说明。
	/// </summary>
	public class BizCommonButtonEditor : ButtonEdit
	{
		private System.ComponentModel.IContainer components = null;
        private RepositoryItemButtonEdit fProperties;
        private ValidateTypeEnum _validateType;

		/// <summary>
		/// Stays ColTypesEnum.文本 until setColType finds a display type for the column.
		/// </summary>
		private ColTypesEnum _colDispType = ColTypesEnum.文本;
		/// <summary>
		/// Set by setColType to whether the column has a reference expression.
		/// </summary>
		private bool _needButton = false;
		private string _tableName = "";//列所在表名      
		private string _tableNameAndColName = "";
		private string _colName = "";
		private bool _initGuid = true; //为true时初始化唯一编码
        private string _upLevelCode = "";

        /// <summary>
        /// Screen point under the editor's bottom-left corner, recomputed on every button click and
        /// passed to each popup so it opens just below the control.
        /// </summary>
        private Point MouseLocaltion = new Point(0, 0);
        /// <summary>
        /// One file dialog, reused for every image pick.
        /// </summary>
        private OpenFileDialog of = new OpenFileDialog();
        private Boolean creatPb = false;

        /// <summary>
        /// Non-null while the image viewer opened by this editor is shown; the view button closes
        /// it and sets the field back to null.
        /// </summary>
        private PicBroswer pb = null;

		public BizCommonButtonEditor()
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
        }

        public ValidateTypeEnum ValidateType
        {
            set
            {
                _validateType = value;
            }
            get
            {
                return _validateType;
            }
        }
        /// <summary>
        /// Accepts a local part of word characters, hyphens and dots, then an @, then either dotted
        /// name labels or a bracketed three-number prefix, ending in 2 to 4 letters or 1 to 3
        /// digits.
        /// </summary>
        private bool IsValidEmail(string strIn)
        {
            // Return true if strIn is in valid e-mail format. 
            return System.Text.RegularExpressions.Regex.IsMatch(strIn,
                   @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        }
        /// <summary>
        /// Four accepted shapes: 010-12345678 (area code, hyphen, number), 1234567 (3 to 8 digits
        /// alone), (0755)1234567, and an 11-digit number starting with 13 with an optional leading
        /// 0, such as 13912345678.
        /// </summary>
        private bool IsTel(string strIn)
        {
            //Return true is strIn is a valid China tel
            return System.Text.RegularExpressions.Regex.IsMatch(strIn,
                @"(^[0-9]{3,4}\-[0-9]{3,8}$)|(^[0-9]{3,8}$)|(^\([0-9]{3,4}\)[0-9]{3,8}$)|(^0{0,1}13[0-9]{9}$)",
                RegexOptions.IgnoreCase);
        }
        /// <summary>
        /// Whole-string match of an optional minus sign followed by digits: "-42" passes, while
        /// "4.2" and "" fail.
        /// </summary>
        private bool IsNumeric(string strIn)
        {
            //Return true if strIn is num.
            return System.Text.RegularExpressions.Regex.IsMatch(strIn,
                @"^-?[0-9]\d*$",
                RegexOptions.IgnoreCase);

        }
        /// <summary>
        /// The whole text must be 15 digits, or 17 digits and a digit or X; "abc123456789012345" fails.
        /// </summary>
        private bool IsCard(string strIn)
        {
            //Return true if strIn is identity card type
            return System.Text.RegularExpressions.Regex.IsMatch(strIn,
                @"^(\d{15}|\d{17}[\dX])$",
                RegexOptions.IgnoreCase);
        }
        /// <summary>
        /// The whole text must be six digits whose first is 1 to 9, so "100080" passes while
        /// "x100080" and "012345" fail.
        /// </summary>
        private bool IsCode(string strIn)
        {
            //Return true if strIn is vaild code
            return System.Text.RegularExpressions.Regex.IsMatch(strIn,
                @"^[1-9]\d{5}$",
                RegexOptions.IgnoreCase);
        }
		public BizCommonButtonEditor(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			// Registers with the designer container before building the components.
			InitializeComponent();	
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.fProperties = new IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.fProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // fProperties
            // 
            this.fProperties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.fProperties.Name = "fProperties";
            // 
            // BizCommonButtonEditor
            // 
            this.Size = new System.Drawing.Size(75, 19);
            ((System.ComponentModel.ISupportInitialize)(this.fProperties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
           
            // Runs after base validation. Each branch only reports a mismatch in a message box and
            // leaves Text and focus as they are. An empty Text fails every pattern, so a blank
            // field with a validate type set still shows the message.
            if (_validateType == ValidateTypeEnum.电子邮件)
            {
                if (!IsValidEmail(this.Text))
                {
                    MessageBox.Show("不符合Email格式，请重新输入!");
                }
            }
            if (_validateType == ValidateTypeEnum.电话号码)
            {
                if (!IsTel(this.Text))
                {
                    MessageBox.Show("不符合电话号码格式，请重新输入!");
                }
            }
            if (_validateType == ValidateTypeEnum.数字)
            {
                if (!IsNumeric(this.Text))
                {
                    MessageBox.Show("不是整数!");
                }
            }
            if (_validateType == ValidateTypeEnum.身份证)
            {
                if (!IsCard(this.Text))
                {
                    MessageBox.Show("身份证格式不正确!");
                }
            }
            if (_validateType == ValidateTypeEnum.邮政编码)
            {
                if (!IsCode(this.Text))
                {
                    MessageBox.Show("邮政编码格式不正确!");
                }
            }
        }
		private void setColType()
		{
			// Needs exactly one '|': "Orders|Status" gives table Orders and column Status, while
			// "Orders" or "a|b|c" leave the previous table and column names in place.
			string[] _s = _tableNameAndColName.Split('|');
			if(_s.Length==2)
			{
				_tableName = _s[0];
				_colName = _s[1];
			}
			// Without both names no lookup runs, and the buttons from InitializeComponent remain.
			if(_tableName.Length>0 && _colName.Length>0)
			{
				string _s1 = BizCommon.GetColDispType(_tableName,_colName);
				if(_s1!=null && _s1.Length>0)
				{
                    // Parsing ignores case; a type string that names no ColTypesEnum member makes
                    // Enum.Parse throw ArgumentException out of the property setter.
                    _colDispType = (ColTypesEnum)Enum.Parse(typeof(ColTypesEnum), _s1, true);
					string _s2 = BizCommon.GetColRefExpression(_tableName,_colName);
					_needButton = (_s2!=null && _s2.Length>0);
					// Buttons are rebuilt only when a display type was found.
					this.SetEditorButtons(_colDispType);
				}
			}
		}
        [Description("数据表名称和数据列名称，中间用|分开，表名在左面，列名称在后面")]
		public string TableNameAndColName
		{
			set
			{
				_tableNameAndColName = value;
				// Every assignment reruns the lookup and the button rebuild, including any value
				// presets.
				setColType();
			}
			get
			{
				return _tableNameAndColName;
			}
		}

		public string TableName
		{
			get{return _tableName;}
		}
		public string ColName
		{
			get{return _colName;}
		}

		[Description("数据列的自定义类型.")]
		public ColTypesEnum ColDispType
		{
			get 
			{ 
				return _colDispType;		
			}
		}
	
		public bool InitGuid
		{
			set
			{
				_initGuid = value;
			}
			get
			{
				return _initGuid;
			}
		}

        public string UpLevelCode
        {
            set
            {
                _upLevelCode = value;
            }
            get
            {
                return _upLevelCode;
            }
        }

        public override bool Focused
        {
            get
            {
                return base.Focused;
            }
        }

        protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            base.OnClickButton(buttonInfo);

            // Dispatches on the column type. For images, Buttons[0], [1] and [2] are the pick,
            // view and delete buttons that SetEditorButtons adds in that order.
            MouseLocaltion = this.PointToScreen(new Point(0, this.Height));

			//如果列是Boolean值
			if(_colDispType==ColTypesEnum.Bool)
			{
				if(buttonInfo.Button==this.Properties.Buttons[0])
				{
					BooleanSelector _bs = new BooleanSelector(MouseLocaltion);
					_bs.ShowDialog();
					if(_bs.DialogResult==DialogResult.OK)
					{
						// The display text is "是" or "否", while the stored value is the boolean
						// itself.
						string _d = "否";
						if(_bs.Result==true)
						{
							_d = "是";
						}

						this.SetValue(_d,_bs.Result);
					}
					_bs.Dispose();

				}
			}
            else if (_colDispType == ColTypesEnum.图片)
            {
                if (buttonInfo.Button == this.Properties.Buttons[0])
                {
                    of.Filter = "Jpeg图像文件(*.jpg;*.jpeg)|*.jpg;*.jpeg|Gif图像文件(*.gif)|*.gif";
                   
                    of.FileOk -= new System.ComponentModel.CancelEventHandler(of_FileOk);
                    of.FileOk += new System.ComponentModel.CancelEventHandler(of_FileOk);
                    of.ShowDialog();
                    
                }
                else if (buttonInfo.Button == this.Properties.Buttons[1])
                {
                    // The view button toggles. The first click opens the viewer on the current
                    // value, which is null if the value is not a byte array, and the next click
                    // closes it.
                    if (pb == null || pb.IsDisposed)
                    {
                        this.Properties.AllowFocused = true;
                        pb = new PicBroswer(MouseLocaltion);
                        pb.Buffer = Getvalue() as byte[];
                        pb.Show();
                    }
                    else
                    {
                        pb.Close();
                        pb = null;
                    }
                }
                else if (buttonInfo.Button == this.Properties.Buttons[2])
                {
                    // Clears text and value, and disables view and delete until a new image is
                    // loaded.
                    this.SetValue("", null);
                    this.Properties.Buttons[2].Enabled = false;
                    this.Properties.Buttons[1].Enabled = false;
                }

            }
			else if(_colDispType==ColTypesEnum.日期 || _colDispType==ColTypesEnum.日期时间)
			{
				FrmDateEdit f = new FrmDateEdit(MouseLocaltion);
				f.ShowDialog();
				if(f.DialogResult==DialogResult.OK)
				{
					// Stores the date control's formatted text as the display and its EditValue as
					// the value.
					this.SetValue(f.dateEdit1.Text,f.dateEdit1.EditValue);
				}
				f.Dispose();
			}
			else
			{
				// Other types go by the column's reference kind; reference kinds other than the
				// two handled here do nothing.
				BizCommon.RefType _rt = BizCommon.GetRefType(_tableName,_colName);
			
				//如果是字典参照
				if(_rt == BizCommon.RefType.DictionaryRef)
				{
					string _s = BizCommon.GetColRefExpression(_tableName,_colName);
					if(_s!=null && _s.Length>0)
					{
						XmlDocument _x = new XmlDocument();
						// LoadXml throws XmlException if the expression is not well-formed XML.
						// The EXPRESSION/CODE text is passed to the dictionary browser, and when
						// that node is missing or empty no dialog opens.
						_x.LoadXml(_s);
						string _path = @"EXPRESSION/CODE";
						XmlNode _xn = _x.SelectSingleNode(_path);
						if(_xn!=null)
						{
							if(_xn.InnerText!=null && _xn.InnerText.Length>0)
							{
								if(buttonInfo.Button==this.Properties.Buttons[0])
								{
									frmDicBrowser _d = new frmDicBrowser(_xn.InnerText,MouseLocaltion);
									_d.ShowDialog();
							
									if(_d.DialogResult == DialogResult.OK)
									{
										// The browser's rXML result supplies DESCRIPTION for
										// display and CODE as the stored value.
										string _disp = XmlCoder.GetFistNodeInnerText(_d.rXML,"DESCRIPTION");
										string _code = XmlCoder.GetFistNodeInnerText(_d.rXML,"CODE");
								
										this.SetValue(_disp,_code);

									}
									_d.Dispose();
								}

							}
						}
					}
				}
				else if(_rt == BizCommon.RefType.RelateTableRef)
				{
					string _s = BizCommon.GetColRefExpression(_tableName,_colName);
					frmRefBrowser f = new frmRefBrowser(_s,MouseLocaltion);
					f.ShowDialog();
					if(f.DialogResult == DialogResult.OK)
					{
						// refDisp is shown and refCol is stored.
						this.SetValue(f.refDisp,f.refCol);
					}
					f.Dispose();
				}
			}
        }

        void of_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
           
                // The chosen file goes through Images.GetImage and then Images.SaveImage with the
                // JPEG format, and the resulting bytes are stored under the fixed display text
                // "图片".
                System.Drawing.Image pic = Cyroto.Common.Encoder.Images.GetImage(of.FileName);
                byte[] re = Cyroto.Common.Encoder.Images.SaveImage(pic, System.Drawing.Imaging.ImageFormat.Jpeg);
                if (pic != null) pic.Dispose();
                this.SetValue("图片", re);
                // View and delete are enabled only for a non-empty byte array.
                if (re != null && re.Length > 0)
                {
                    this.Properties.Buttons[1].Enabled = true;
                    this.Properties.Buttons[2].Enabled = true;
                }
            
        }
		/// <summary>
		/// 根据列类型设置编辑按钮
		/// </summary>
		private void SetEditorButtons(ColTypesEnum colType)
		{
			// Clearing first drops the button added by InitializeComponent, so a type that adds
			// none, such as 数字 or 唯一编码, leaves the editor without buttons.
			this.Properties.Buttons.Clear();
			switch(colType)
			{
				case ColTypesEnum.文本:
				{
					if(_needButton)
					{
						EditorButton eb = new EditorButton();
						eb.Kind = ButtonPredefines.Combo;
						this.Properties.Buttons.Add(eb);
					}
					break;
				}
				case ColTypesEnum.短编码: 
				{
					bool _b = false;
					// The next code is computed from table, column and UpLevelCode; it is written
					// into the editor only when the ref flag comes back false.
					string _nc = BizCommon.GetCodeColNextCode(_tableName,_colName,_upLevelCode,ref _b);
					if(!_b)
					{
						this.SetValue(_nc,_nc);
					}
					break;
				}
				case ColTypesEnum.Bool:
				{
					EditorButton fbutton = new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton();
					fbutton.Kind = IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Glyph;
					fbutton.ToolTip = "选择Bool值";
					this.Properties.Buttons.Add(fbutton);	
					break;
				}
				case ColTypesEnum.日期时间:
				{
					// Both date types preset the current time as "yyyy-MM-dd HH:mm" text, with the
					// DateTime as the value.
					SetValue(DateTime.Now.ToString("yyyy-MM-dd HH:mm"),DateTime.Now);

					EditorButton fbutton = new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton();
					fbutton.Kind = IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Combo;
					fbutton.ToolTip = "选择日期";
					this.Properties.Buttons.Add(fbutton);	
					break;
				}
				case ColTypesEnum.日期:
				{
					SetValue(DateTime.Now.ToString("yyyy-MM-dd HH:mm"),DateTime.Now);

					EditorButton fbutton = new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton();
					fbutton.Kind = IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Combo;
					fbutton.ToolTip = "选择日期";
					this.Properties.Buttons.Add(fbutton);	
					break;
				}
                case ColTypesEnum.图片:
                {
                    EditorButton fbutton = new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton();
                    fbutton.Kind = IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Combo;
                    fbutton.ToolTip = "选择图片";
                    this.Properties.Buttons.Add(fbutton);

                    EditorButton purview = new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton();
                    purview.Kind = IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Glyph;
                    purview.ToolTip = "察看图片";
                    // View and delete start disabled when the editor has no value yet.
                    if (Getvalue() == null)
                    {
                        purview.Enabled = false;
                    }
                    this.Properties.Buttons.Add(purview);


                    EditorButton Delete = new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton();
                    Delete.Kind = IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Plus;
                    Delete.ToolTip = "删除图片";
                    if (Getvalue() == null)
                    {
                        Delete.Enabled = false;
                    }
                    this.Properties.Buttons.Add(Delete);
                    break;
                }
				case ColTypesEnum.数字:
				{
					this.SetValue("0",0);
					// Forces numeric validation, replacing any ValidateType set earlier; setting
					// ValidateType afterwards replaces it again.
					_validateType = ValidateTypeEnum.数字;
					break;
				}
				case ColTypesEnum.唯一编码:
				{
					// With InitGuid true, a new GUID becomes both text and value and the editor is
					// disabled so it cannot be changed; with InitGuid false nothing is preset.
					if(_initGuid)
					{
						string _g = System.Guid.NewGuid().ToString();
						this.SetValue(_g,_g);
						this.Enabled = false;
					}
					break;
				}
				default:
				{
					// Unlisted types get one combo button only when a reference expression exists,
					// just as 文本 does.
					if(_needButton)
					{
						EditorButton eb = new EditorButton();
						eb.Kind = ButtonPredefines.Combo;
						this.Properties.Buttons.Add(eb);
					}
					break;
				}
			}
		}
	}
}
