/*
 * Adapts a button editor to one database column. Assigning TableNameAndColName splits the value
 * into a table and a column, asks BizCommon for the column's display type and reference
 * expression, and then SetEditorButtons rebuilds the buttons and may preset a value. Later,
 * OnClickButton branches on that stored type and on which button index was pressed. It opens a
 * yes/no, date, picture, file, dictionary or reference-table dialog and writes the chosen display text
 * and value through SetValue. OnValidated checks the text against the pattern that ValidateType
 * selects. UpLevelCode and InitGuid are only read during setup, so they must be set before
 * TableNameAndColName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml;

using System.Windows.Forms;

using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using IS.VELVETO.WinUI.DataExpress.Editors.Drawing;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using Cyroto.Common.BizCommon;
using Cyroto.Common.Encoder;
using Cyroto.Client.DicBrowser;
using Cyroto.Client.BizUI;
using Cyroto.Client.Compents;

namespace Cyroto.Client.BizUI.TreeListEdit
{
	// 需要验证的类型
	public enum ValidateTypeEnum
	{
		没有格式限制=0x00,
		None=没有格式限制,
		数字,
		布尔值,
		电子邮件,
		电话号码,
		身份证,
		邮政编码,
	}

	/// <summary>
	/// OnClickButton finds a button by its index, and those indexes depend on the order in which
	/// SetEditorButtons adds the buttons, so the two methods must change together.
	/// </summary>
	public partial class BizCommonButtonEditor : ButtonEdit
	{
		private IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemButtonEdit fProperties;

		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
			/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.fProperties = new IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemButtonEdit();
			((System.ComponentModel.ISupportInitialize)(this.fProperties)).BeginInit();
			this.SuspendLayout();
			// 
			// fProperties
			// 
			this.fProperties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
			this.fProperties.Name = "fProperties";
			this.Size = new System.Drawing.Size(75, 19);
			((System.ComponentModel.ISupportInitialize)(this.fProperties)).EndInit();
			this.ResumeLayout(false);

		}

		#region 自定义属性

		private ValidateTypeEnum _validateType=ValidateTypeEnum.没有格式限制;
		/// <summary>
		/// Chooses which check OnValidated runs; SetEditorButtons overwrites it with 数字 for numeric
		/// columns, so a value assigned before TableNameAndColName can be replaced.
		/// </summary>
		public ValidateTypeEnum ValidateType
		{
			set
			{
				this._validateType=value;
			}
			
			get
			{
				return this._validateType;
			}
		}

		#endregion //end 自定义属性

		public override bool Focused
		{
			get
			{
				// Reading this property has a side effect: whenever the editor reports no focus,
				// an open picture preview is closed and pb is cleared, so the next preview click
				// opens a new one.
				bool focusValue=base.Focused;
				if (focusValue!=true)
				{
					if (pb!=null )
					{
						pb.Close();
						pb=null;
					}
				}
				return base.Focused;
			}
		}





		#region 数据验证

		/// <summary>
		/// The domain part is either dot-separated labels ending in a 2 to 4 letter suffix or a
		/// bracketed dotted IP address; empty text fails.
		/// </summary>
		private bool IsValidEmail(string strIn)
		{
			// Return true if strIn is in valid e-mail format.
			return System.Text.RegularExpressions.Regex.IsMatch(strIn,
				@"^([\w-\.]+)@((\[[0-9]{1,3}" + 
				@"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
		}

		/// <summary>
		/// Accepts four forms: 010-12345678 (3 to 4 digits, a hyphen, then 3 to 8 digits),
		/// 12345678, (010)12345678, or 13 followed by nine digits with an optional leading 0.
		/// </summary>
		private bool IsTel(string strIn)
		{
			// Return true if strIn is in valid phone number format.
			return System.Text.RegularExpressions.Regex.IsMatch(strIn,
				@"(^[0-9]{3,4}\-[0-9]{3,8}$)|(^[0-9]{3,8}$)|(^\([0-9]{3,4}\)[0-9]{3,8}$)|(^0{0,1}13[0-9]{9}$)",			
				System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}

		//整数
		private bool IsNumeric(string strIn)
		{
			// Return true if strIn is a valid integer.
			return System.Text.RegularExpressions.Regex.IsMatch(strIn, @"^-?[0-9]\d*$",
				System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// The whole text must be 15 digits, or 17 digits and a digit or X.
		/// </summary>
		private bool IsCard(string strIn)
		{
			return System.Text.RegularExpressions.Regex.IsMatch(strIn, @"^(\d{15}|\d{17}[\dX])$",
				System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// The whole text must be a digit from 1 to 9 followed by five digits, so 100080 passes while
		/// 012345 and 1000801 fail.
		/// </summary>
		private bool IsCode(string strIn)
		{
			// 邮政编码
			return System.Text.RegularExpressions.Regex.IsMatch(strIn,@"^[1-9]\d{5}$",
				System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}
		#endregion //end 数据验证

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region 构造函数

		public BizCommonButtonEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		/// <summary>
		/// Registers the editor with the container before InitializeComponent, so the container
		/// disposes it together with its other components.
		/// </summary>
		public BizCommonButtonEditor(System.ComponentModel.IContainer container) 
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		
		}

		#endregion //end 构造函数

		#region 验证

		/// <summary>
		/// Runs after WinForms validation has finished, so a mismatch only shows a message box and
		/// cannot cancel the focus change or reject the text. Empty text fails every pattern, and
		/// types without a branch, such as 没有格式限制 and 布尔值, are never checked.
		/// </summary>
		protected override void OnValidated(EventArgs e)
		{
			base.OnValidated (e);

			if(this._validateType==ValidateTypeEnum.电子邮件)
			{
				if(!IsValidEmail(this.Text))
				{
					MessageBox.Show("不符合Email格式，请重新输入!");
				}
			}
			else if(this._validateType==ValidateTypeEnum.电话号码)
			{
				if(!IsTel(this.Text))
				{
					MessageBox.Show("不符合电话号码格式，请重新输入!");
				}
			}
			else if(this._validateType==ValidateTypeEnum.数字)
			{
				if(!IsNumeric(this.Text))
				{
					MessageBox.Show("不是整数!");
				}
			}
			else if(this._validateType==ValidateTypeEnum.身份证)
			{
				if(!IsCard(this.Text))
				{
					MessageBox.Show("身份证格式不正确!");
				}
			}
			else if(this._validateType==ValidateTypeEnum.邮政编码)
			{
				if(!IsCode(this.Text))
				{
					MessageBox.Show("邮政编码格式不正确!");
				}
			}
		}

		#endregion //end 验证
		#region 自定义属性

		/// <summary>
		/// 根据数据表名称和数据列名称，
		/// 设置此一系统自定义的列类型
		/// </summary>
		void setColType()
		{
			string s=this._tableNameAndColName;
			// Splitting "Orders|Status" gives table Orders and column Status. Any other part count
			// leaves the previous names in place, and while both names are still empty nothing is
			// looked up.
			string[] arr=s.Split('|');
			if(arr.Length==2)
			{
				this._tableName=arr[0];
				this._colName=arr[1];

			}

			if(this._tableName.Length>0 && this._colName.Length>0)
			{
				string c=BizCommon.GetColDispType(this._tableName,this._colName);
				if(c!=null && c.Length>0 )
				{
					// The type string from BizCommon is parsed case-insensitively into
					// ColTypesEnum, and a non-empty reference expression asks for an ellipsis
					// button on text and unlisted types.
					this._colDispType=(ColTypesEnum)Enum.Parse(typeof(ColTypesEnum),c,true);
					string refv=BizCommon.GetColRefExpression(this._tableName,this._colName);
					this._needButton=(refv!=null && refv.Length>0);

					// Runs on every assignment to TableNameAndColName, so each assignment clears
					// and recreates the buttons and may overwrite the current value, unless the
					// designer keeps its own buttons (NotInitButtons).
					if (!this.NotInitButtons)
						SetEditorButtons(this._colDispType);
				}
			}

		}


		private ColTypesEnum _colDispType=ColTypesEnum.文本;
		private bool _needButton=false;
		private string _tableName="";
		private string _tableNameAndColName="";
		private string _colName="";
		private bool _initGuid=true;
		/// <summary>
		/// When this is false, a GUID column gets no generated value and stays enabled.
		/// </summary>
		public bool InitGuid
		{
			get{
				return this._initGuid;
			}
			set
			{
				this._initGuid=value;
			}
		}




		[Description("数据表名称和数据列名称，中间用|分开，表名在左面，列名称在后面")]
		public string TableNameAndColName
		{
			get
			{
				return this._tableNameAndColName;
			}
			set
			{
				this._tableNameAndColName=value;
				this.setColType();
			}
		}

		public string TableName
		{
			get
			{
				return this._tableName;
			}
		}

		public string ColName
		{
			get
			{
				return this._colName;
			}
		}

		[Description("数据列的自定义类型.")]
		public ColTypesEnum ColDispType
		{
			get
			{
				return this._colDispType;
			}
			set
			{
				this._colDispType=value;
			}
		}

		private string _upLevelCode="";
		/// <summary>
		/// Passed to GetCodeColNextCode, which is called only while SetEditorButtons sets up a
		/// serial-code column.
		/// </summary>
		public string UpLevelCode
		{
			get{
				return this._upLevelCode;
			}
			set{
				this._upLevelCode=value;
			}
		}

		#endregion //end 自定义属性

		#region 操作自定义的按钮

		Point MouseLocaltion=new Point(0,0);
		private OpenFileDialog of=new OpenFileDialog();
		private PicBroswer pb=null;
		protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
		{
			base.OnClickButton (buttonInfo);
			if (ButtonClickHanled)
				return;
			// The screen point at the editor's bottom-left corner, so each dialog opens just below
			// the editor. An editor at screen (100,200) with height 19 gives (100,219).
			MouseLocaltion = this.PointToScreen(new Point(0,this.Height));

			#region 布尔值

			//对布尔类型
			if( this._colDispType==ColTypesEnum.布尔)
			{
				if( buttonInfo.Button==base.Properties.Buttons[0])
				{
					BooleanSelector f=new  BooleanSelector(MouseLocaltion);
					f.ShowDialog();
					if(f.DialogResult==DialogResult.OK)
					{
						string displayText="否";
						if(f.Result==true)
						{
							displayText="是";
						}
						// Stores 是 or 否 as the display text and the bool as the value; cancelling
						// leaves the current value unchanged.
						this.SetValue(displayText,f.Result);
					}
					f.Dispose();
				}
			}
			#endregion //end 布尔值
			#region 图片

			//图片
			else if(this._colDispType==ColTypesEnum.图片)
			{
				// 上传按钮
				if( buttonInfo.Button==base.Properties.Buttons[0])
				{
					of.Filter="Jpeg图像文件(*.jpg;*.jpeg)|*.jpg;*.jpeg|Gif图像文件(*.gif)|*.gif";
					of.FileOk-=new System.ComponentModel.CancelEventHandler(of_FileOk);
					// Removing the handler before adding it keeps exactly one FileOk handler on
					// the reused dialog, so repeated clicks do not run of_FileOk several times for
					// one choice.
					of.FileOk+=new System.ComponentModel.CancelEventHandler(of_FileOk);
					of.ShowDialog();
				}
					//预览按钮
				else if( buttonInfo.Button==base.Properties.Buttons[1])
				{
					// The preview button toggles: the first click opens a preview of the current
					// bytes and the second closes it. pb_OnFocusLost and the Focused getter can
					// also close it and clear pb.
					if(pb==null)
					{
						pb=new PicBroswer(MouseLocaltion);	
						pb.Buffer=this.Getvalue() as byte[] ;
						pb.OnFocusLost+=new EventHandler(pb_OnFocusLost);
						pb.Show();
					}
					else
					{
						pb.Close();
						pb=null;
					}

				}
					//清空图片按钮
				else if( buttonInfo.Button==base.Properties.Buttons[2])
				{
					// Clearing the picture disables preview and clear again, which returns the
					// buttons to the state SetEditorButtons creates.
					SetValue("",null);
					base.Properties.Buttons[2].Enabled=false;
					base.Properties.Buttons[1].Enabled=false;
				}
			}
			#endregion //end 图片
			#region 附件

			//附件：任意文件，存为文件名、扩展名和内容
			else if(this._colDispType==ColTypesEnum.附件)
			{
				OpenFileDialog fileDialog=new OpenFileDialog();
				fileDialog.Filter="所有文件(*.*)|*.*";
				if(fileDialog.ShowDialog()==DialogResult.OK)
				{
					Hashtable file=new Hashtable();
					file["FileName"]=Path.GetFileName(fileDialog.FileName);
					file["Extension"]=Path.GetExtension(fileDialog.FileName);
					file["FileData"]=File.ReadAllBytes(fileDialog.FileName);
					this.SetValue(file["FileName"].ToString(),Serialize.SerializeToBytes(file));
				}
			}
			#endregion //end 附件

			#region 日期

			//时间
			else if(this._colDispType==ColTypesEnum.日期时间 || this._colDispType==ColTypesEnum.日期 )
			{
				// There is no button check here because SetEditorButtons gives date columns a
				// single button.
				FrmDateEdit f=new FrmDateEdit(MouseLocaltion);
				f.ShowDialog();
				if(f.DialogResult==DialogResult.OK)
				{
					this.SetValue(f.dateEdit1.Text,f.dateEdit1.EditValue);
				}
				f.Dispose();
			}
			#endregion //end 时间
			#region 引用

			else
			{
				// Text, numeric, GUID and serial-code columns all reach this branch. Only the dict
				// and table reference kinds act; any other kind does nothing.
				BizCommon.RefType refType=BizCommon.GetRefType(this._tableName,this._colName);
				//词典引用
				if(refType==BizCommon.RefType.dict)
				{
					string s=BizCommon.GetColRefExpression(this._tableName,this._colName);
					if(s!=null && s.Length>0)
					{
						XmlDocument xd=new XmlDocument();
						// With a null resolver, LoadXml does not fetch external DTDs or entities.
						// The expression's root EXPRESSION element must hold a CODE child whose
						// text is passed to frmDicBrowser.
						xd.XmlResolver=null;
						xd.LoadXml(s);
						string xpath=@"EXPRESSION/CODE";
						XmlNode xn=xd.SelectSingleNode(xpath);
						if(xn!=null && xn.InnerText!=null && xn.InnerText.Length>0)
						{
							//词典引用
							if( buttonInfo.Button==base.Properties.Buttons[0])
							{
								frmDicBrowser f=new frmDicBrowser(xn.InnerText,MouseLocaltion);
								f.ShowDialog();
								if(f.DialogResult==DialogResult.OK)
								{
									// The DESCRIPTION of the selected entry becomes the display
									// text and its CODE becomes the stored value.
									string dispText=XmlCoder.GetFistNodeInnerText(f.rXML,"DESCRIPTION");
									string backValue=XmlCoder.GetFistNodeInnerText(f.rXML,"CODE");
									this.SetValue(dispText,backValue);
								}
								f.Dispose();
							}
						}
					}
				}
					//数据引用
				else if(refType==BizCommon.RefType.table)
				{
					string s=BizCommon.GetColRefExpression(this._tableName,this._colName);
					// The raw expression is passed straight to frmRefBrowser, which returns
					// refDisp for display and refCol as the value.
					frmRefBrowser f=new frmRefBrowser(s,MouseLocaltion);
					f.ShowDialog();
					if(f.DialogResult==DialogResult.OK)
					{
						this.SetValue(f.refDisp,f.refCol);
					}
					f.Dispose();
				}
			}
			#endregion //endd 引用

		}

		private void pb_OnFocusLost(object sender, EventArgs e)
		{
			PicBroswer p = sender as PicBroswer;
			if (p == null)
				return;
			// Closes the window that raised the event and clears pb, so the next preview click
			// creates a fresh window.
			p.Close();
			pb = null;
		}

		private void of_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A file that is not a picture fails in GetImage. Mono's FileDialog lets that error out of
			// its own message loop when Enter chose the file, which leaves the dialog on screen, dead,
			// over the record dialog; as Windows' FileDialog does, the error goes to the program's
			// handler and the file is refused, so the dialog stays usable.
			try
			{
				Image img=Images.GetImage(of.FileName);
				// The chosen file is re-encoded with ImageFormat.Jpeg whichever filter was picked, and
				// preview and clear are enabled only when this produced at least one byte.
				byte[] piture=Images.SaveImage(img,System.Drawing.Imaging.ImageFormat.Jpeg);
				if(img!=null)
				{
					img.Dispose();
				}
				SetValue("图片",piture);
				if(piture!=null && piture.Length>0)
				{
					base.Properties.Buttons[1].Enabled=true;
					base.Properties.Buttons[2].Enabled=true;
				}
			}
			catch(Exception ex)
			{
				Application.OnThreadException(ex);
				e.Cancel=true;
			}
		}



		#endregion //end 操作自定义的按钮
		#region 操作Button

		/// <summary>
		/// 根据不同的需求，设置按钮
		/// </summary>
		/// <param name="colType"></param>
		private void SetEditorButtons(ColTypesEnum colType)
		{
			// Starts from an empty button list so that repeated setups do not stack buttons.
			base.Properties.Buttons.Clear();

			// 如果是普通文本，就要看应用中是否需要按钮。
			if (colType==ColTypesEnum.文本)
			{
				if(this._needButton==true)
				{
					EditorButton er = new EditorButton();
					er.Kind=ButtonPredefines.Ellipsis;
					base.Properties.Buttons.Add(er);
				}
			}
			#region 末级流水编码文本

			else if (colType==ColTypesEnum.末级流水编码文本)
			{
				bool haveUpperExpression=false;

				string code=BizCommon.GetCodeColNextCode(this._tableName,this._colName,this._upLevelCode,ref haveUpperExpression);
				// When haveUpperExpression is true, no value is preset; in either case,
				// serial-code columns get no button.
				if(haveUpperExpression==false)
				{
					SetValue(code,code);
				}

			}

			#endregion //endd 末级流水编码文本

			#region 布尔

			else if (colType==ColTypesEnum.布尔)
			{
				EditorButton er = new EditorButton();
				er.Kind=(ButtonPredefines.Plus);
				er.ToolTip="选择Bool值";
				base.Properties.Buttons.Add(er);
			}

			#endregion //end 布尔

			#region 日期

			else if (colType==ColTypesEnum.日期时间 || colType==ColTypesEnum.日期)
			{
				// Presets the current time as yyyy-MM-dd HH:mm text with the DateTime as the
				// value, replacing any earlier value on each setup.
				SetValue(DateTime.Now.ToString("yyyy-MM-dd HH:mm"),DateTime.Now);
				EditorButton er = new EditorButton();
				er.Kind=(ButtonPredefines.Ellipsis);
				er.ToolTip="选择日期";
				base.Properties.Buttons.Add(er);
			}

			#endregion //end 日期

			#region 图片

			else if (colType==ColTypesEnum.图片)
			{
				// OnClickButton treats index 0 as upload, 1 as preview and 2 as clear; the last
				// two start disabled until an image is loaded.
				EditorButton er = new EditorButton();
				er.Kind=(ButtonPredefines.Ellipsis);
				er.ToolTip="选择图片";
				base.Properties.Buttons.Add(er);
				EditorButton er2 = new EditorButton();
				er2.Kind=(ButtonPredefines.Plus);
				er2.ToolTip="察看图片";
				er2.Enabled=false;
				base.Properties.Buttons.Add(er2);
				EditorButton er3 = new EditorButton();
				er3.Kind=(ButtonPredefines.Delete);
				er3.ToolTip="删除图片";
				er3.Enabled=false;
				base.Properties.Buttons.Add(er3);
			}

			#endregion //end 图片
			#region 附件

			else if (colType==ColTypesEnum.附件)
			{
				EditorButton er = new EditorButton();
				er.Kind=(ButtonPredefines.Ellipsis);
				er.ToolTip="选择文件";
				base.Properties.Buttons.Add(er);
			}

			#endregion //end 附件
			#region 数字

			else if (colType==ColTypesEnum.数字)
			{
				// Numeric columns start at 0 and force integer checking whatever ValidateType was
				// set to.
				SetValue("0",0);
				_validateType=ValidateTypeEnum.数字;
			}

			#endregion //end 数字
			#region Guid

			else if (colType==ColTypesEnum.GUID码)
			{
				if(this._initGuid==true)
				{
					// The generated GUID serves as both text and value, and disabling the whole
					// editor keeps the user from changing it.
					string g=Guid.NewGuid().ToString();
					SetValue(g,g);
					this.Enabled=false;
				}
			}

			#endregion //end Guid
			else
			{
				// Any unlisted type gets the same optional ellipsis button as plain text when a
				// reference expression exists.
				if(this._needButton==true)
				{
					EditorButton er = new EditorButton();
					er.Kind=ButtonPredefines.Ellipsis;
					base.Properties.Buttons.Add(er);
				}
			}
		}

		#endregion // end 操作Button
	}
}
