/*
 * Hosts an HTML editor in a WinForms user control: a WebBrowser document switched into edit mode
 * takes formatting commands from a toolbar, and its body HTML is read and written through Content.
 * Toolbar handlers send a document command and then call RefreshToolBar, which reads the command
 * states back into the buttons; a counter raised by BeginUpdate and lowered by EndUpdate makes the
 * handlers ignore the change events those updates fire. When the browser yields no document, a
 * multiline TextBox takes its place and Content converts between HTML and text. In read-only mode
 * a click marks one image so its context menu can save it. HTMLParser packs the body and local
 * image files, as Base64 attachments, into ContentStruct values, and Ctrl+Enter is raised as the
 * control's own KeyDown event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using mshtml;

using Cyroto.Interfaces.Interfaces;

namespace SelnoVex.Windows.Forms
{
	/// <summary>
	/// AutoDispatch gives the class an IDispatch-based COM interface, so script or COM clients can
	/// reach its public members late-bound.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
	[Description("提供一个允许用户编辑HTML页面的控件")]
	public class HTMLTextBox : UserControl
	{
		/// <summary>
		/// Maps the HTML font size steps 1 to 7 used by the FontSize command to point sizes shown
		/// in the size combo: 1→8, 2→10, 3→12, 4→14, 5→18, 6→24, 7→36.
		/// </summary>
		class FontSize
		{
			/// <summary>
			/// Built on first access to All and then shared by every control instance; the list's
			/// order is what lets Find index it by value - 1.
			/// </summary>
			static List<FontSize> allFontSize = null;
			public static List<FontSize> All
			{
				get
				{
					if (allFontSize == null)
					{
						allFontSize = new List<FontSize>();
						allFontSize.Add(new FontSize(8, 1));
						allFontSize.Add(new FontSize(10, 2));
						allFontSize.Add(new FontSize(12, 3));
						allFontSize.Add(new FontSize(14, 4));
						allFontSize.Add(new FontSize(18, 5));
						allFontSize.Add(new FontSize(24, 6));
						allFontSize.Add(new FontSize(36, 7));
					}
					return allFontSize;
				}
			}
			/// <summary>
			/// Clamps out-of-range values rather than failing: 0 or a negative gives the 8-point
			/// entry, 9 gives the 36-point entry, and 3 gives All[2], the 12-point entry.
			/// </summary>
			public static FontSize Find(int value)
			{
				if (value < 1)
				{
					return All[0];
				}
				else if (value > 7)
				{
					return All[6];
				}
				else
					return All[value - 1];
			}
			int valueSize;
			int displaySize;
			FontSize(int display, int value)
			{
				displaySize = display;
				valueSize = value;
			}
			public int Value
			{
				get { return valueSize; }
			}
			public int Display
			{
				get { return displaySize; }
			}
			/// <summary>
			/// The combo box shows each item through ToString, so the list reads as point sizes
			/// while Value carries the 1–7 step.
			/// </summary>
			public override string ToString()
			{
				return displaySize.ToString();
			}
		}

		class ToolStripComboBoxEx : ToolStripComboBox
		{
			/// <summary>
			/// Keeps the size combo at least 32 pixels wide, and otherwise at its current width,
			/// whatever the base class would prefer.
			/// </summary>
			public override Size GetPreferredSize(Size constrainingSize)
			{
				Size tmpSize = base.GetPreferredSize(constrainingSize);
				tmpSize.Width = Math.Max(this.Width, 32);
				return tmpSize;
			}
		}

		#region Design

		/// <summary>
		/// Win32 key-down messages, 0x100 and 0x104; ProcessCmdKey acts only on these so key-up and
		/// character messages pass through.
		/// </summary>
		private const int WM_KEYDOWN = 256;
		private const int WM_SYSKEYDOWN = 260;
		private System.ComponentModel.IContainer components = null;
		private ToolStrip toolStripToolBar;
		private WebBrowser webBrowserBody;
		private ToolStripComboBox toolStripComboBoxName;
		private ToolStripComboBoxEx toolStripComboBoxSize;
		private ToolStripButton toolStripButtonBold;
		private ToolStripButton toolStripButtonItalic;
		private ToolStripButton toolStripButtonUnderline;
		private ToolStripButton toolStripButtonColor;
		private ToolStripSeparator toolStripSeparatorFont;
		private ToolStripButton toolStripButtonNumbers;
		private ToolStripButton toolStripButtonBullets;
		private ToolStripButton toolStripButtonOutdent;
		private ToolStripButton toolStripButtonIndent;
		private ToolStripSeparator toolStripSeparatorFormat;
		private ToolStripButton toolStripButtonLeft;
		private ToolStripButton toolStripButtonCenter;
		private ToolStripButton toolStripButtonRight;
		private ToolStripButton toolStripButtonFull;
		private ToolStripSeparator toolStripSeparatorAlign;
		private ToolStripButton toolStripButtonLine;
		private ToolStripButton toolStripButtonHyperlink;
		private ToolStripButton toolStripButtonPicture;
		private ToolStripButton toolStripButtonFace;
		private OpenFileDialog openFileDialog1;
		private ToolStripButton toolStripButtonFile;
		private ContextMenuStrip contextMenuStrip1;
		/// <summary>
		/// Every image clicked in read-only mode is added here once and never removed; the click
		/// handler walks it to clear borders from the images not currently chosen.
		/// </summary>
		private List<mshtml.IHTMLElement> Elements = new List<mshtml.IHTMLElement>();
		private ToolStripSeparator toolStripSeparator1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the toolbar and browser. Items from the line button onward, including the
		/// hyperlink, list, indent and alignment buttons and two separators, start hidden; the size
		/// combo is configured and wired up but is not among the toolbar's items.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HTMLTextBox));
			this.toolStripToolBar = new ToolStrip();
			this.toolStripComboBoxName = new ToolStripComboBox();
			this.toolStripButtonBold = new ToolStripButton();
			this.toolStripButtonItalic = new ToolStripButton();
			this.toolStripButtonUnderline = new ToolStripButton();
			this.toolStripButtonColor = new ToolStripButton();
			this.toolStripSeparatorFont = new ToolStripSeparator();
			this.toolStripButtonFace = new ToolStripButton();
			this.toolStripButtonPicture = new ToolStripButton();
			this.toolStripButtonFile = new ToolStripButton();
			this.toolStripButtonHyperlink = new ToolStripButton();
			this.toolStripButtonLine = new ToolStripButton();
			this.toolStripSeparatorAlign = new ToolStripSeparator();
			this.toolStripButtonNumbers = new ToolStripButton();
			this.toolStripButtonBullets = new ToolStripButton();
			this.toolStripButtonOutdent = new ToolStripButton();
			this.toolStripButtonIndent = new ToolStripButton();
			this.toolStripSeparatorFormat = new ToolStripSeparator();
			this.toolStripButtonLeft = new ToolStripButton();
			this.toolStripButtonCenter = new ToolStripButton();
			this.toolStripButtonRight = new ToolStripButton();
			this.toolStripButtonFull = new ToolStripButton();
			this.webBrowserBody = new WebBrowser();
			this.openFileDialog1 = new OpenFileDialog();
			this.toolStripComboBoxSize = new ToolStripComboBoxEx();
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.toolStripToolBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripToolBar
			// 
			this.toolStripToolBar.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStripToolBar.Items.AddRange(new ToolStripItem[] {
				this.toolStripComboBoxName,
				this.toolStripButtonBold,
				this.toolStripButtonItalic,
				this.toolStripButtonUnderline,
				this.toolStripButtonColor,
				this.toolStripSeparatorFont,
				this.toolStripButtonFace,
				this.toolStripButtonPicture,
				this.toolStripButtonFile,
				this.toolStripButtonHyperlink,
				this.toolStripButtonLine,
				this.toolStripSeparatorAlign,
				this.toolStripButtonNumbers,
				this.toolStripButtonBullets,
				this.toolStripButtonOutdent,
				this.toolStripButtonIndent,
				this.toolStripSeparatorFormat,
				this.toolStripButtonLeft,
				this.toolStripButtonCenter,
				this.toolStripButtonRight,
				this.toolStripButtonFull,
				this.toolStripSeparator1});
			this.toolStripToolBar.Location = new Point(0, 0);
			this.toolStripToolBar.Name = "toolStripToolBar";
			this.toolStripToolBar.RenderMode = ToolStripRenderMode.System;
			this.toolStripToolBar.Size = new Size(600, 25);
			this.toolStripToolBar.TabIndex = 1;
			this.toolStripToolBar.Text = "Tool Bar";
			// 
			// toolStripComboBoxName
			// 
			this.toolStripComboBoxName.DropDownStyle = ComboBoxStyle.DropDownList;
			this.toolStripComboBoxName.FlatStyle = FlatStyle.System;
			this.toolStripComboBoxName.MaxDropDownItems = 30;
			this.toolStripComboBoxName.Name = "toolStripComboBoxName";
			this.toolStripComboBoxName.Size = new Size(150, 25);
			this.toolStripComboBoxName.ToolTipText = "字体";
			this.toolStripComboBoxName.SelectedIndexChanged += new EventHandler(this.toolStripComboBoxName_SelectedIndexChanged);
			// 
			// toolStripButtonBold
			// 
			this.toolStripButtonBold.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonBold.Image = (Image)resources.GetObject("toolStripButtonBold.Image");
			this.toolStripButtonBold.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonBold.Name = "toolStripButtonBold";
			this.toolStripButtonBold.Size = new Size(23, 22);
			this.toolStripButtonBold.Text = "Bold";
			this.toolStripButtonBold.ToolTipText = "加宽";
			this.toolStripButtonBold.Click += new EventHandler(this.toolStripButtonBold_Click);
			// 
			// toolStripButtonItalic
			// 
			this.toolStripButtonItalic.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonItalic.Image = (Image)resources.GetObject("toolStripButtonItalic.Image");
			this.toolStripButtonItalic.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonItalic.Name = "toolStripButtonItalic";
			this.toolStripButtonItalic.Size = new Size(23, 22);
			this.toolStripButtonItalic.Text = "Italic";
			this.toolStripButtonItalic.ToolTipText = "倾斜";
			this.toolStripButtonItalic.Click += new EventHandler(this.toolStripButtonItalic_Click);
			// 
			// toolStripButtonUnderline
			// 
			this.toolStripButtonUnderline.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonUnderline.Image = (Image)resources.GetObject("toolStripButtonUnderline.Image");
			this.toolStripButtonUnderline.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonUnderline.Name = "toolStripButtonUnderline";
			this.toolStripButtonUnderline.Size = new Size(23, 22);
			this.toolStripButtonUnderline.Text = "Underline";
			this.toolStripButtonUnderline.ToolTipText = "下划线";
			this.toolStripButtonUnderline.Click += new EventHandler(this.toolStripButtonUnderline_Click);
			// 
			// toolStripButtonColor
			// 
			this.toolStripButtonColor.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonColor.Image = (Image)resources.GetObject("toolStripButtonColor.Image");
			this.toolStripButtonColor.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonColor.Name = "toolStripButtonColor";
			this.toolStripButtonColor.Size = new Size(23, 22);
			this.toolStripButtonColor.Text = "Font Color";
			this.toolStripButtonColor.ToolTipText = "字体颜色";
			this.toolStripButtonColor.Click += new EventHandler(this.toolStripButtonColor_Click);
			// 
			// toolStripSeparatorFont
			// 
			this.toolStripSeparatorFont.Name = "toolStripSeparatorFont";
			this.toolStripSeparatorFont.Size = new Size(6, 25);
			// 
			// toolStripButtonFace
			// 
			this.toolStripButtonFace.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonFace.Image = (Image)resources.GetObject("toolStripButtonFace.Image");
			this.toolStripButtonFace.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonFace.Name = "toolStripButtonFace";
			this.toolStripButtonFace.Size = new Size(23, 22);
			this.toolStripButtonFace.Text = "toolStripButton1";
			this.toolStripButtonFace.ToolTipText = "表情";
			this.toolStripButtonFace.Click += new EventHandler(this.toolStripButtonFace_Click);
			// 
			// toolStripButtonPicture
			// 
			this.toolStripButtonPicture.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonPicture.Image = (Image)resources.GetObject("toolStripButtonPicture.Image");
			this.toolStripButtonPicture.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonPicture.Name = "toolStripButtonPicture";
			this.toolStripButtonPicture.Size = new Size(23, 22);
			this.toolStripButtonPicture.Text = "Insert Picture";
			this.toolStripButtonPicture.ToolTipText = "图片";
			this.toolStripButtonPicture.Click += new EventHandler(this.toolStripButtonPicture_Click);
			// 
			// toolStripButtonFile
			// 
			this.toolStripButtonFile.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonFile.Image = (Image)resources.GetObject("toolStripButtonFile.Image");
			this.toolStripButtonFile.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonFile.Name = "toolStripButtonFile";
			this.toolStripButtonFile.Size = new Size(23, 22);
			this.toolStripButtonFile.Text = "File";
			this.toolStripButtonFile.ToolTipText = "文件";
			this.toolStripButtonFile.Click += new EventHandler(this.toolStripButtonFile_Click);
			// 
			// toolStripButtonHyperlink
			// 
			this.toolStripButtonHyperlink.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonHyperlink.Image = (Image)resources.GetObject("toolStripButtonHyperlink.Image");
			this.toolStripButtonHyperlink.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonHyperlink.Name = "toolStripButtonHyperlink";
			this.toolStripButtonHyperlink.Size = new Size(23, 22);
			this.toolStripButtonHyperlink.Text = "Create a Hyperlink";
			this.toolStripButtonHyperlink.ToolTipText = "超链接";
			this.toolStripButtonHyperlink.Visible = false;
			this.toolStripButtonHyperlink.Click += new EventHandler(this.toolStripButtonHyperlink_Click);
			// 
			// toolStripButtonLine
			// 
			this.toolStripButtonLine.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonLine.Image = (Image)resources.GetObject("toolStripButtonLine.Image");
			this.toolStripButtonLine.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonLine.Name = "toolStripButtonLine";
			this.toolStripButtonLine.Size = new Size(23, 22);
			this.toolStripButtonLine.Text = "Insert Horizontal Line";
			this.toolStripButtonLine.Visible = false;
			this.toolStripButtonLine.Click += new EventHandler(this.toolStripButtonLine_Click);
			// 
			// toolStripSeparatorAlign
			// 
			this.toolStripSeparatorAlign.Name = "toolStripSeparatorAlign";
			this.toolStripSeparatorAlign.Size = new Size(6, 25);
			this.toolStripSeparatorAlign.Visible = false;
			// 
			// toolStripButtonNumbers
			// 
			this.toolStripButtonNumbers.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonNumbers.Image = (Image)resources.GetObject("toolStripButtonNumbers.Image");
			this.toolStripButtonNumbers.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonNumbers.Name = "toolStripButtonNumbers";
			this.toolStripButtonNumbers.Size = new Size(23, 22);
			this.toolStripButtonNumbers.Text = "Format Numbers";
			this.toolStripButtonNumbers.Visible = false;
			this.toolStripButtonNumbers.Click += new EventHandler(this.toolStripButtonNumbers_Click);
			// 
			// toolStripButtonBullets
			// 
			this.toolStripButtonBullets.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonBullets.Image = (Image)resources.GetObject("toolStripButtonBullets.Image");
			this.toolStripButtonBullets.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonBullets.Name = "toolStripButtonBullets";
			this.toolStripButtonBullets.Size = new Size(23, 22);
			this.toolStripButtonBullets.Text = "Format Bullets";
			this.toolStripButtonBullets.Visible = false;
			this.toolStripButtonBullets.Click += new EventHandler(this.toolStripButtonBullets_Click);
			// 
			// toolStripButtonOutdent
			// 
			this.toolStripButtonOutdent.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonOutdent.Image = (Image)resources.GetObject("toolStripButtonOutdent.Image");
			this.toolStripButtonOutdent.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonOutdent.Name = "toolStripButtonOutdent";
			this.toolStripButtonOutdent.Size = new Size(23, 22);
			this.toolStripButtonOutdent.Text = "Decrease Indentation";
			this.toolStripButtonOutdent.Visible = false;
			this.toolStripButtonOutdent.Click += new EventHandler(this.toolStripButtonOutdent_Click);
			// 
			// toolStripButtonIndent
			// 
			this.toolStripButtonIndent.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonIndent.Image = (Image)resources.GetObject("toolStripButtonIndent.Image");
			this.toolStripButtonIndent.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonIndent.Name = "toolStripButtonIndent";
			this.toolStripButtonIndent.Size = new Size(23, 22);
			this.toolStripButtonIndent.Text = "Increase Indentation";
			this.toolStripButtonIndent.Visible = false;
			this.toolStripButtonIndent.Click += new EventHandler(this.toolStripButtonIndent_Click);
			// 
			// toolStripSeparatorFormat
			// 
			this.toolStripSeparatorFormat.Name = "toolStripSeparatorFormat";
			this.toolStripSeparatorFormat.Size = new Size(6, 25);
			this.toolStripSeparatorFormat.Visible = false;
			// 
			// toolStripButtonLeft
			// 
			this.toolStripButtonLeft.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonLeft.Image = (Image)resources.GetObject("toolStripButtonLeft.Image");
			this.toolStripButtonLeft.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonLeft.Name = "toolStripButtonLeft";
			this.toolStripButtonLeft.Size = new Size(23, 22);
			this.toolStripButtonLeft.Text = "Align Left";
			this.toolStripButtonLeft.Visible = false;
			this.toolStripButtonLeft.Click += new EventHandler(this.toolStripButtonLeft_Click);
			// 
			// toolStripButtonCenter
			// 
			this.toolStripButtonCenter.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCenter.Image = (Image)resources.GetObject("toolStripButtonCenter.Image");
			this.toolStripButtonCenter.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonCenter.Name = "toolStripButtonCenter";
			this.toolStripButtonCenter.Size = new Size(23, 22);
			this.toolStripButtonCenter.Text = "Center";
			this.toolStripButtonCenter.Visible = false;
			this.toolStripButtonCenter.Click += new EventHandler(this.toolStripButtonCenter_Click);
			// 
			// toolStripButtonRight
			// 
			this.toolStripButtonRight.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRight.Image = (Image)resources.GetObject("toolStripButtonRight.Image");
			this.toolStripButtonRight.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonRight.Name = "toolStripButtonRight";
			this.toolStripButtonRight.Size = new Size(23, 22);
			this.toolStripButtonRight.Text = "Align Right";
			this.toolStripButtonRight.Visible = false;
			this.toolStripButtonRight.Click += new EventHandler(this.toolStripButtonRight_Click);
			// 
			// toolStripButtonFull
			// 
			this.toolStripButtonFull.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonFull.Image = (Image)resources.GetObject("toolStripButtonFull.Image");
			this.toolStripButtonFull.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonFull.Name = "toolStripButtonFull";
			this.toolStripButtonFull.Size = new Size(23, 22);
			this.toolStripButtonFull.Text = "Justify";
			this.toolStripButtonFull.Visible = false;
			this.toolStripButtonFull.Click += new EventHandler(this.toolStripButtonFull_Click);
			// 
			// webBrowserBody
			// 
			this.webBrowserBody.AllowWebBrowserDrop = false;
			this.webBrowserBody.CausesValidation = false;
			this.webBrowserBody.Dock = DockStyle.Fill;
			this.webBrowserBody.Location = new Point(0, 25);
			this.webBrowserBody.MinimumSize = new Size(20, 20);
			this.webBrowserBody.Name = "webBrowserBody";
			this.webBrowserBody.Size = new Size(600, 425);
			this.webBrowserBody.TabIndex = 0;
			this.webBrowserBody.PreviewKeyDown += new PreviewKeyDownEventHandler(this.webBrowserBody_PreviewKeyDown);
			this.webBrowserBody.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowserBody_DocumentCompleted);
			// 
			// toolStripComboBoxSize
			// 
			this.toolStripComboBoxSize.DropDownStyle = ComboBoxStyle.DropDownList;
			this.toolStripComboBoxSize.FlatStyle = FlatStyle.System;
			this.toolStripComboBoxSize.Name = "toolStripComboBoxSize";
			this.toolStripComboBoxSize.Size = new Size(36, 20);
			this.toolStripComboBoxSize.ToolTipText = "字体大小";
			this.toolStripComboBoxSize.SelectedIndexChanged += new EventHandler(this.toolStripComboBoxSize_SelectedIndexChanged);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new Size(61, 4);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(6, 25);
			// 
			// HTMLTextBox
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.Controls.Add(this.webBrowserBody);
			this.Controls.Add(this.toolStripToolBar);
			this.Name = "HTMLTextBox";
			this.Size = new Size(600, 450);
			this.toolStripToolBar.ResumeLayout(false);
			this.toolStripToolBar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		/// <summary>
		/// The counter starts at zero, so no update is in progress; InitStyle runs last and
		/// replaces the empty document loaded by InitializeControls with the styled one.
		/// </summary>
		public HTMLTextBox()
		{
			dataUpdate = 0;
			InitializeComponent();
			InitializeControls();
			InitStyle();
		}
		#region override

		/// <summary>
		/// Reading returns the whole document source, head included, while writing appends to the
		/// body rather than replacing it, after turning each CRLF into &lt;br&gt;; with neither a
		/// text box nor a body, the value is dropped.
		/// </summary>
		public override string Text
		{
			get
			{
				return webBrowserBody.DocumentText;
			}
			set
			{
				if (textBody != null)
					Content += value.Replace("\r\n", "<br>");
				else if (webBrowserBody.Document.Body != null)
					webBrowserBody.Document.Body.InnerHtml += value.Replace("\r\n", "<br>");
			}
		}
		/// <summary>
		/// 该控件中包含文件的地址绝对集合。
		/// </summary>
		public string[] Images
		{
			// Returns each image's src in document order with duplicates skipped, so two IMG tags
			// sharing one file yield one entry.
			get
			{
				List<String> images = new List<string>();
				foreach (System.Windows.Forms.HtmlElement ele in webBrowserBody.Document.Images)
				{
					string absoluteUrl = ele.GetAttribute("src");
					bool temp = images.Contains(absoluteUrl);
					if (!temp)
					{
						images.Add(absoluteUrl);
					}
				}
				return images.ToArray();
			}
		}
		/// <summary>
		/// 是否包含有效文档对象内容
		/// </summary>
		[DefaultValue(false)]
		public bool ContainContent
		{
			// In text-box mode any non-blank text counts; otherwise the body HTML is tested so
			// that markup holding only empty paragraphs and spaces counts as no content.
			get
			{
				if (textBody != null)
					return textBody.Text.Trim() != "";
				if (webBrowserBody.Document.Body != null)
				{
					return !IsSpaceContent(webBrowserBody.Document.Body.InnerHtml);
				}
				return false;
			}
		}
		/// <summary>
		/// The pattern accepts any repetition of an optional &lt;p&gt;, &amp;nbsp; entities,
		/// whitespace, an optional &lt;/p&gt; and an optional CR and LF. For example
		/// "&lt;P&gt;&amp;nbsp;&lt;/P&gt;\r\n" matches and returns true, while
		/// "&lt;P&gt;a&lt;/P&gt;" does not. Null also returns true.
		/// </summary>
		bool IsSpaceContent(string strIn)
		{
			if (strIn != null)
				return System.Text.RegularExpressions.Regex.IsMatch(strIn, "^((<(p|P)>)?(&nbsp;)*(\\s)*(</(p|P)>)?(\\r)?(\\n)?)*$");
			return true;
		}
		#endregion
		/// <summary>
		/// Fills the font and size lists, then probes the browser: the update counter is held so
		/// that adding items does not fire formatting commands, and is released on both exit paths.
		/// </summary>
		void InitializeControls()
		{
			BeginUpdate();

			//fonts
			foreach (FontFamily family in FontFamily.Families)
			{
				toolStripComboBoxName.Items.Add(family.Name);
			}

			//size
			toolStripComboBoxSize.Items.AddRange(FontSize.All.ToArray());

			//body
			this.webBrowserBody.DocumentText = string.Empty;
			// A WebBrowser without a rendering engine leaves Document null even after DocumentText
			// is set; the text-box fallback is chosen here, before any Document member is touched.
			if (this.webBrowserBody.Document == null)
			{
				UsePlainText();
				EndUpdate();
				return;
			}
			//事件处理程序
			this.webBrowserBody.Document.Click += new HtmlElementEventHandler(webBrowserBody_DocumentClick);
			this.webBrowserBody.Document.Focusing += new HtmlElementEventHandler(webBrowserBody_DocumentFocusing);
			this.webBrowserBody.Document.MouseMove += new HtmlElementEventHandler(webBrowserBody_DocumentMouseMove);
			this.webBrowserBody.Document.ContextMenuShowing += new HtmlElementEventHandler(Document_ContextMenuShowing);
			// Edit mode makes the document editable and LiveResize redraws elements while they are
			// resized; DocumentCompleted sets both modes again each time a document finishes
			// loading.
			webBrowserBody.Document.ExecCommand("EditMode", false, null);
			webBrowserBody.Document.ExecCommand("LiveResize", false, null);

			EndUpdate();
		}
		/// <summary>
		/// 没有网页编辑文档时（Mono 下的 WebBrowser 没有浏览器内核）由文本框代替正文：
		/// 正文仍按 HTML 读写，文本框显示其文字
		/// </summary>
		void UsePlainText()
		{
			// The browser is taken out of Controls and the text box fills the control; textBody
			// being non-null is the test the other members use to pick the text path.
			textBody = new TextBox();
			textBody.Multiline = true;
			textBody.ScrollBars = ScrollBars.Vertical;
			textBody.Dock = DockStyle.Fill;
			this.Controls.Remove(this.webBrowserBody);
			this.Controls.Add(textBody);
			textBody.BringToFront();
		}
		/// <summary>
		/// 文本框代替的正文（没有网页编辑文档时）
		/// </summary>
		TextBox textBody;
		/// <summary>
		/// Holds the HTML last passed to Content in text-box mode, so read-only reads return that
		/// markup unchanged instead of a round trip through plain text.
		/// </summary>
		string textHtml = "";
		/// <summary>
		/// Encodes the text as HTML and turns CRLF into &lt;br&gt;; for example "a&lt;b\r\nc"
		/// becomes "a&amp;lt;b&lt;br&gt;c".
		/// </summary>
		static string HtmlOf(string text)
		{
			return System.Net.WebUtility.HtmlEncode(text).Replace("\r\n", "<br>");
		}
		static string TextOf(string html)
		{
			// Paragraph ends and <br> in either letter case become CRLF before the remaining tags
			// are stripped and entities decoded; for example "<p>x</p>y<br>&amp;" becomes
			// "x\r\ny\r\n&".
			string text = html.Replace("</p>", "\r\n").Replace("</P>", "\r\n").Replace("<br>", "\r\n").Replace("<BR>", "\r\n");
			return System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(text, "</?[A-Za-z!][^>]*>", ""));
		}
		void InitStyle()
		{
			// Sets a UTF-8 page with a default font and size for the body; the load completes
			// asynchronously and DocumentCompleted then attaches handlers and sets edit or browse
			// mode.
			this.webBrowserBody.DocumentText = "<HTML><Head><META http-equiv=Content-Type content=\"text/html; charset=utf-8\">" +
				"<Style>body {line-height:1px;padding:1px;font-family:宋体;font-size:10pt} </Style>" +
				"</Head></HTML><Body></Body>";
		}

		/// <summary>
		/// Reads the font, size, bold, italic, underline, list and alignment states at the caret
		/// into the toolbar. Because the counter is raised, the combo and button changes made here
		/// do not send commands back to the document.
		/// </summary>
		void RefreshToolBar()
		{
			BeginUpdate();
			try
			{
				IHTMLDocument2 Doc = (IHTMLDocument2)webBrowserBody.Document.DomDocument;
				toolStripComboBoxName.Text = Doc.queryCommandValue("FontName").ToString();
				// The document reports the size as a step from 1 to 7, which Find turns into the
				// combo item; a value that is not a boxed int makes the cast throw, and the later
				// states are then not updated.
				toolStripComboBoxSize.SelectedItem = FontSize.Find((int)Doc.queryCommandValue("FontSize"));
				toolStripButtonBold.Checked = Doc.queryCommandState("Bold");
				toolStripButtonItalic.Checked = Doc.queryCommandState("Italic");
				toolStripButtonUnderline.Checked = Doc.queryCommandState("Underline");
				toolStripButtonNumbers.Checked = Doc.queryCommandState("InsertOrderedList");
				toolStripButtonBullets.Checked = Doc.queryCommandState("InsertUnorderedList");
				toolStripButtonLeft.Checked = Doc.queryCommandState("JustifyLeft");
				toolStripButtonCenter.Checked = Doc.queryCommandState("JustifyCenter");
				toolStripButtonRight.Checked = Doc.queryCommandState("JustifyRight");
				toolStripButtonFull.Checked = Doc.queryCommandState("JustifyFull");
			}
			catch (Exception e)
			{
				// Any failure in the queries is only written to debug output; the finally block
				// still lowers the counter, so a throw does not leave the handlers disabled.
				Debug.WriteLine(e);
			}
			finally
			{
				EndUpdate();
			}

		}

		/// <summary>
		/// Nesting depth of BeginUpdate calls; each BeginUpdate has to be matched by an EndUpdate
		/// or every toolbar handler stays inert.
		/// </summary>
		int dataUpdate;
		bool Updating
		{
			get { return dataUpdate != 0; }
		}
		void BeginUpdate()
		{
			dataUpdate++;
		}
		void EndUpdate()
		{
			dataUpdate--;
		}

		/// <summary>
		/// Skipped while RefreshToolBar is setting the combo text, otherwise reading the caret font
		/// would reapply it to the selection.
		/// </summary>
		private void toolStripComboBoxName_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Updating)
				return;
			webBrowserBody.Document.ExecCommand("FontName", false, this.toolStripComboBoxName.Text);
		}

		private void toolStripComboBoxSize_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Updating)
				return;
			// A cleared selection falls back to step 1, the smallest size; otherwise the item's
			// 1–7 step is sent, not its point size.
			int value = (this.toolStripComboBoxSize.SelectedItem == null) ? 1 :
				(this.toolStripComboBoxSize.SelectedItem as FontSize).Value;
			webBrowserBody.Document.ExecCommand("FontSize", false, value);
		}

		private void toolStripButtonBold_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			webBrowserBody.Document.ExecCommand("Bold", false, null);
			RefreshToolBar();
		}

		private void toolStripButtonItalic_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			webBrowserBody.Document.ExecCommand("Italic", false, null);
			RefreshToolBar();
		}

		private void toolStripButtonUnderline_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			webBrowserBody.Document.ExecCommand("Underline", false, null);
			RefreshToolBar();
		}

		private void toolStripButtonColor_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			// The document reports the current color as an int with red in the low byte, then
			// green, then blue; any other value type falls back to 0, black.
			object colorValue = ((IHTMLDocument2)webBrowserBody.Document.DomDocument).queryCommandValue("ForeColor");
			int color = colorValue is int ? (int)colorValue : 0;

			ColorDialog colorDialog = new ColorDialog();
			// Unpacks the low-byte-first value into RGB; for example 0x0000FF gives red 255, green
			// 0, blue 0.
			colorDialog.Color = Color.FromArgb(0xff, color & 0xff, (color >> 8) & 0xff, (color >> 16) & 0xff);
			DialogResult ret = colorDialog.ShowDialog();
			if (ret == DialogResult.OK)
			{
				// A named color is passed by name; an unnamed one has a Name of eight hex digits
				// of ARGB, so dropping the first two leaves the RGB part, for example "ff12ab34"
				// becomes "#12ab34".
				string name = colorDialog.Color.Name;
				if (!colorDialog.Color.IsNamedColor)
				{
					name = "#" + name.Remove(0, 2);
				}
				webBrowserBody.Document.ExecCommand("ForeColor", false, name);

			}
			RefreshToolBar();
		}

		private void toolStripButtonNumbers_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			webBrowserBody.Document.ExecCommand("InsertOrderedList", false, null);
			RefreshToolBar();
		}

		private void toolStripButtonBullets_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			webBrowserBody.Document.ExecCommand("InsertUnorderedList", false, null);
			RefreshToolBar();
		}

		private void toolStripButtonOutdent_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			webBrowserBody.Document.ExecCommand("Outdent", false, null);
			RefreshToolBar();
		}

		private void toolStripButtonIndent_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			webBrowserBody.Document.ExecCommand("Indent", false, null);
			RefreshToolBar();
		}

		private void toolStripButtonLeft_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			webBrowserBody.Document.ExecCommand("JustifyLeft", false, null);
			RefreshToolBar();
		}

		private void toolStripButtonCenter_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			webBrowserBody.Document.ExecCommand("JustifyCenter", false, null);
			RefreshToolBar();
		}

		private void toolStripButtonRight_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			webBrowserBody.Document.ExecCommand("JustifyRight", false, null);
			RefreshToolBar();
		}

		private void toolStripButtonFull_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			webBrowserBody.Document.ExecCommand("JustifyFull", false, null);
			RefreshToolBar();
		}

		private void toolStripButtonLine_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			webBrowserBody.Document.ExecCommand("InsertHorizontalRule", false, null);
			RefreshToolBar();
		}

		private void toolStripButtonHyperlink_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			webBrowserBody.Document.ExecCommand("CreateLink", true, null);
			RefreshToolBar();
		}

		private void toolStripButtonPicture_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			this.openFileDialog1.Title = "插入图片";
			this.openFileDialog1.Filter = "图象文件(*.bmp;*.gif;*.jpg;*.jpeg;*.png)|*.bmp;*.gif;*.jpg;*.jpeg;*.png";
			// Once a file has been picked, the dialog reopens in that file's folder.
			if (this.openFileDialog1.FileName != string.Empty)
				this.openFileDialog1.InitialDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
			if (DialogResult.OK == this.openFileDialog1.ShowDialog())
			{
				//检查是否图片文件
				Image img;
				// Loading the file as an Image is only a format check; the image is disposed at
				// once and a file that fails to load ends the insert with no message.
				try
				{
					img = Image.FromFile(this.openFileDialog1.FileName);
					img.Dispose();
				}
				catch
				{
					return;
				}

				IHTMLDocument2 Doc = (IHTMLDocument2)webBrowserBody.Document.DomDocument;
				// Inserts an IMG whose src is the chosen local path; the selection afterwards is
				// passed on so any selected IMG is tagged as an image attachment, which HTMLParser
				// reads back.
				Doc.execCommand("InsertImage", false, this.openFileDialog1.FileName);
				SetAttachmentItemType(Doc.selection, AttachmentType.IMAGE);
				RefreshToolBar();
			}
		}

		private void toolStripButtonFace_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			IHTMLDocument2 Doc = (IHTMLDocument2)webBrowserBody.Document.DomDocument;
			Doc.execCommand("InsertImage", false, this.openFileDialog1.FileName);
			SetAttachmentItemType(Doc.selection, AttachmentType.FACE);
			RefreshToolBar();
			MessageBox.Show("有待实现！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void toolStripButtonFile_Click(object sender, EventArgs e)
		{
			if (Updating)
				return;
			this.openFileDialog1.Title = "插入文件";
			this.openFileDialog1.Filter = "全部文件(*.*)|*.*";
			if (this.openFileDialog1.FileName != string.Empty)
				this.openFileDialog1.InitialDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
			if (DialogResult.OK == this.openFileDialog1.ShowDialog())
			{
				MessageBox.Show("有待实现！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

			}
		}
		/// <summary>
		/// The image last marked by a read-only click, read by the save-as action to find its
		/// source file.
		/// </summary>
		mshtml.IHTMLElement ImageElement;
		/// <summary>
		/// True while a read-only click has marked an image; it switches the context menu to the
		/// save-as entry.
		/// </summary>
		bool IsChooseImage = false;
		private void webBrowserBody_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			HtmlDocument doc = this.webBrowserBody.Document;
			if (doc == null)
				return;
			// Removing before adding keeps each handler attached once, even when this event fires
			// again for a document that already has them.
			doc.Click -= new HtmlElementEventHandler(webBrowserBody_DocumentClick);
			doc.Focusing -= new HtmlElementEventHandler(webBrowserBody_DocumentFocusing);
			doc.MouseMove -= new HtmlElementEventHandler(webBrowserBody_DocumentMouseMove);
			doc.ContextMenuShowing -= new HtmlElementEventHandler(Document_ContextMenuShowing);
			doc.Click += new HtmlElementEventHandler(webBrowserBody_DocumentClick);
			doc.Focusing += new HtmlElementEventHandler(webBrowserBody_DocumentFocusing);
			doc.MouseMove += new HtmlElementEventHandler(webBrowserBody_DocumentMouseMove);
			doc.ContextMenuShowing += new HtmlElementEventHandler(Document_ContextMenuShowing);
			// Applies the mode kept in bEditMode to the newly loaded document; bEditMode starts
			// false, so a document loads read-only until SetEditMode(true) is called.
			doc.ExecCommand(bEditMode ? "EditMode" : "BrowseMode", false, null);
			doc.ExecCommand("LiveResize", false, null);
		}
		private void Document_ContextMenuShowing(object sender, HtmlElementEventArgs e)
		{
			// Setting ReturnValue to false suppresses the browser's own menu so only the menu
			// built here appears.
			e.ReturnValue = false;
			if (IsChooseImage)
			{
				// Menu items are created anew on each opening; their Tag strings are what
				// ToolStripItem_Click switches on.
				ToolStripButton tsbSaveAs = new ToolStripButton();
				tsbSaveAs.TextAlign = ContentAlignment.MiddleCenter;
				tsbSaveAs.Text = "另存为...";
				tsbSaveAs.Tag = "@SaveAs";
				tsbSaveAs.Width = 75;
				tsbSaveAs.Click += new EventHandler(ToolStripItem_Click);
				contextMenuStrip1.Items.Clear();
				contextMenuStrip1.Items.Add(tsbSaveAs);
				contextMenuStrip1.Show(webBrowserBody.PointToScreen(e.ClientMousePosition));
			}
			else
			{
				//新建剪切菜单
				ToolStripButton tsbCut = new ToolStripButton();
				tsbCut.TextAlign = ContentAlignment.MiddleCenter;
				tsbCut.Text = "剪切";
				tsbCut.Tag = "@Cut";
				tsbCut.Width = 75;
				tsbCut.Click += new EventHandler(ToolStripItem_Click);
				//新建复制菜单
				ToolStripButton tsbCopy = new ToolStripButton();
				tsbCopy.TextAlign = ContentAlignment.MiddleCenter;
				tsbCopy.Text = "复制";
				tsbCopy.Tag = "@Copy";
				tsbCopy.Width = 75;
				tsbCopy.Click += new EventHandler(ToolStripItem_Click);
				//新建粘贴菜单
				ToolStripButton tsbPlast = new ToolStripButton();
				tsbPlast.TextAlign = ContentAlignment.MiddleCenter;
				tsbPlast.Text = "粘贴";
				tsbPlast.Tag = "@Plast";
				tsbPlast.Width = 75;
				tsbPlast.Click += new EventHandler(ToolStripItem_Click);
				// In read-only mode only the copy entry is offered; edit mode adds the cut and
				// paste entries.
				if (!bEditMode)
				{
					contextMenuStrip1.Items.Clear();
					contextMenuStrip1.Items.Add(tsbCopy);
				}
				else
				{
					contextMenuStrip1.Items.Clear();
					contextMenuStrip1.Items.Add(tsbCut);
					contextMenuStrip1.Items.Add(tsbCopy);
					contextMenuStrip1.Items.Add(tsbPlast);
				}
				contextMenuStrip1.Show(webBrowserBody.PointToScreen(e.ClientMousePosition));
			}

		}
		void ToolStripItem_Click(object sender, EventArgs e)
		{
			ToolStripButton tsb = sender as ToolStripButton;
			// Tags are compared in upper case, so "@SaveAs" lands on the "@SAVEAS" case.
			switch (tsb.Tag.ToString().ToUpper())
			{
				case "@SAVEAS":
					SaveFileDialog sfd = new SaveFileDialog();
					sfd.Title = "保存图片";
					sfd.Filter = "图象文件(*.bmp;*.gif;*.jpg;*.jpeg;*.png)|*.bmp;*.gif;*.jpg;*.jpeg;*.png";
					// The overwrite prompt is off because an existing target is never overwritten;
					// the copy goes to a numbered name instead.
					sfd.OverwritePrompt = false;
					if (DialogResult.OK == sfd.ShowDialog())
					{
						if (ImageElement != null)
						{
							string oldFile = ImageElement.getAttribute("src").ToString();
							oldFile = oldFile.Replace("file:///", "").Replace("%20"," ");
							string folder = System.IO.Path.GetDirectoryName(sfd.FileName);
							int i = 1;
							// If the chosen name is free it is used as is; otherwise numbering
							// starts at (1). For example, with pic.png and pic(1).png present the
							// loop ends at pic(2).png.
							string newname = !File.Exists(sfd.FileName) ? sfd.FileName : System.IO.Path.Combine(folder, System.IO.Path.GetFileNameWithoutExtension(sfd.FileName) + "(" + i.ToString() + ")" + System.IO.Path.GetExtension(sfd.FileName));
							while (File.Exists(newname))
							{
								i++;
								newname = System.IO.Path.Combine(folder, System.IO.Path.GetFileNameWithoutExtension(sfd.FileName) + "(" + i.ToString() + ")" + System.IO.Path.GetExtension(sfd.FileName));
							}
							File.Copy(oldFile, newname);
						}
					}
					break;
				case "@CUT":
					MessageBox.Show("有待实现！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
				case "@COPY":
					// Takes the selection as a text range and puts only its plain text on the
					// clipboard; a control selection such as an image gives no text range and
					// nothing is copied.
					IHTMLDocument2 document = this.webBrowserBody.Document.DomDocument as IHTMLDocument2;
					IHTMLTxtRange range = document.selection.createRange() as IHTMLTxtRange;
					if (range != null && range.text != null)
					{
						System.Windows.Forms.Clipboard.Clear();
						System.Windows.Forms.Clipboard.SetText(range.text);
					}
					break;
				case "@PLAST":
					MessageBox.Show("有待实现！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// In edit mode, a key that is not an input key refreshes the toolbar so it follows the
		/// caret's formatting.
		/// </summary>
		private void webBrowserBody_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (bEditMode)
			{
				if (e.IsInputKey)
				{
					return;
				}
				this.RefreshToolBar();
			}
		}

		/// <summary>
		/// In edit mode a click only refreshes the toolbar; in read-only mode the click is
		/// cancelled and used to mark or clear the chosen image.
		/// </summary>
		private void webBrowserBody_DocumentClick(object sender, HtmlElementEventArgs e)
		{

			if (bEditMode)
			{
				this.RefreshToolBar();
			}
			else
			{
				e.ReturnValue = false;

				IHTMLDocument2 Doc = (IHTMLDocument2)webBrowserBody.Document.DomDocument;

				// The element is found from the click position in client coordinates; only an IMG
				// is chosen, anything else clears the choice.
				mshtml.IHTMLElement ele = Doc.elementFromPoint(e.ClientMousePosition.X, e.ClientMousePosition.Y) as mshtml.IHTMLElement;
				if (ele != null && ele.tagName.ToUpper() == "IMG")//控制图片框选
				{
					// A one-pixel border shows the chosen image; the branches below remove the
					// border from the other images that were chosen before.
					ele.setAttribute("BORDER", 1, 0);
					IsChooseImage = true;
					ImageElement = ele;
					// An image already in the list keeps its border while the others lose theirs;
					// a new image first clears all borders and is then added, so the list holds
					// each clicked image once.
					if (Elements.Contains(ele))
					{
						foreach (IHTMLElement el in Elements)
						{
							if (el != ele)
							{
								switch (el.tagName.ToUpper())
								{
									case "IMG":
										el.removeAttribute("BORDER", 0);
										break;
									default:
										break;
								}
							}
						}
					}
					else
					{
						foreach (IHTMLElement el in Elements)
						{
							switch (el.tagName.ToUpper())
							{
								case "IMG":
									el.removeAttribute("BORDER", 0);
									break;
								default:
									break;
							}
						}
						Elements.Add(ele);
					}

				}
				else
				{
					// A click off an image removes every border and forgets the chosen image,
					// which switches the context menu back to the copy entry.
					foreach (IHTMLElement el in Elements)
					{
						switch (el.tagName.ToUpper())
						{
							case "IMG":
								el.removeAttribute("BORDER", 0);
								break;
							default:
								break;
						}
					}
					IsChooseImage = false;
					ImageElement = null;
				}
			}
		}

		private void webBrowserBody_DocumentFocusing(object sender, HtmlElementEventArgs e)
		{
			if (bEditMode)
			{
				this.RefreshToolBar();
			}
		}

		private void webBrowserBody_DocumentMouseMove(object sender, HtmlElementEventArgs e)
		{
			if (bEditMode)
			{

				this.RefreshToolBar();
			}
		}
		/// <summary>
		/// Mirrors the document's editable state; the key, click, focus and mouse-move handlers and
		/// the context menu all branch on it.
		/// </summary>
		bool bEditMode;
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue(true)]
		public bool IsDisplayToolbar
		{
			// Visible also reads false while any parent is hidden, so the getter can return false
			// after true was set.
			get
			{
				return toolStripToolBar.Visible;
			}
			set
			{
				if (value)
				{
					toolStripToolBar.Show();
				}
				else
				{
					toolStripToolBar.Hide();
				}
			}
		}
		/// <summary>
		/// 设置编辑模式。
		/// </summary>
		/// <param name="IsEditMode">true 为可编辑，false 为只读。</param>
		public void SetEditMode(bool IsEditMode)
		{
			// Text-box mode toggles ReadOnly, which also changes what Content returns: read-only
			// gives the stored HTML, editable gives the box text re-encoded.
			BeginUpdate();
			if (textBody != null)
			{
				textBody.ReadOnly = !IsEditMode;
				bEditMode = IsEditMode;
			}
			else if (IsEditMode)
			{
				webBrowserBody.Document.ExecCommand("EditMode", false, null);
				bEditMode = true;
			}
			else
			{
				webBrowserBody.Document.ExecCommand("BrowseMode", false, null);
				bEditMode = false;
			}
			EndUpdate();
		}
		/// <summary>
		/// 解析 HTML 为结构体
		/// </summary>
		/// <returns>ContentStruct 结构模式</returns>
		public ContentStruct[] HTMLParser()
		{
			// In text-box mode the whole body is returned as one HTML entry with no attachments.
			if (textBody != null)
			{
				ContentStruct text = new ContentStruct();
				text.DisplayText = Content;
				text.ViewStyle = ContentStyle.HTML;
				return new ContentStruct[] { text };
			}
			// A document without a body yields null rather than an empty array.
			if (webBrowserBody.Document.Body == null) return null;
			//图片处理
			System.Windows.Forms.HtmlElementCollection images = webBrowserBody.Document.Images;
			string content = webBrowserBody.Document.Body.InnerHtml;
			List<AttachmentItem> items = new List<AttachmentItem>();
			//HTML 关联内容
			if (images.Count != 0)
			{
				// Only images whose src is non-blank and starts with "file" become attachments;
				// web and data sources are left in the HTML untouched.
				for (int i = 0, ie = images.Count; i < ie; ++i)
				{
					string url = images[i].GetAttribute("SRC");
					if (url.Trim() == "")
					{
						continue;
					}
					if (!url.StartsWith("file"))
					{
						continue;
					}

					string Item = Path.GetFullPath(url.Replace("%20", " ").Replace("file:///", ""));
					AttachmentItem Attachment = new AttachmentItem();

					// The attachment name is the file name plus the image's index, for example "a
					// b.png:2" for the third image, so two images of one file get distinct names.
					Attachment.FileName = Path.GetFileName(Item) + ":" + i;
					string itemType = images[i].GetAttribute("ItemType");
					// An untagged image counts as IMAGE; a tag that is not an AttachmentType name
					// makes Enum.Parse throw out of this method.
					Attachment.ItemType = string.IsNullOrEmpty(itemType) ? AttachmentType.IMAGE : (AttachmentType)Enum.Parse(typeof(AttachmentType), itemType);
					Attachment.Content = "";

					// A missing file still yields an attachment with empty content; a file that
					// fails to load shows a message and is skipped, so its path stays in the HTML.
					if (File.Exists(Item))
					{
						Image image;
						byte[] bytes;
						try
						{
							using (image = System.Drawing.Image.FromFile(Item))
							{
								bytes = Cyroto.Common.Encoder.Images.SaveImage(image, image.RawFormat);
							}
						}
						catch (Exception e)
						{
							MessageBox.Show(e.Message, "文件读取失败！");
							continue;
						}
						// Content is filled only when the saved image has more than one byte;
						// otherwise it stays the empty string.
						if (bytes.Length > 1)
						{
							Attachment.Content = Convert.ToBase64String(bytes);
						}
					}
					items.Add(Attachment);
					// Swaps the local path in the HTML for the attachment name so the receiver can
					// match them up.
					content = content.Replace(Item, string.Format("{0}", Attachment.FileName));
				}
			}
			ContentStruct page = new ContentStruct();
			page.DisplayText = content;
			page.ViewStyle = ContentStyle.HTML;

			// The HTML_ATTACH style and attachment array are set whenever the body has images,
			// even if none became an attachment.
			if (images.Count != 0)
			{
				page.Attachments = items.ToArray();
				page.ViewStyle = ContentStyle.HTML_ATTACH;
			}
			List<ContentStruct> parser = new List<ContentStruct>();
			parser.Add(page);
			return parser.ToArray();
		}
		/// <summary>
		/// 设置指定对象的附件类型
		/// </summary>
		/// <param name="SelectElements">指定的 html 对象</param>
		/// <param name="type">指定的不同类型</param>
		void SetAttachmentItemType(IHTMLSelectionObject SelectElements, AttachmentType type)
		{
			// Only a control selection, such as a selected image, is tagged; a text selection is
			// left alone.
			if (SelectElements.type == "Control")
			{
				IHTMLControlRange el = SelectElements.createRange() as IHTMLControlRange;
				for (int i = 0; i < el.length; ++i)
				{
					if (el.item(i).tagName == "IMG")
					{
						el.item(i).setAttribute("ItemType", type.ToString(), 0);
						// The selection is emptied once a tagged image is found, after the tag is
						// set on it.
						SelectElements.empty();
					}
				}
			}
		}
		/// <summary>
		/// 获取或设置 Html Body 的内容。
		/// </summary>
		[DefaultValue("")]
		public string Content
		{
			// In browser mode this is the body's inner HTML, or the empty string without a body;
			// the text-box path is described at textHtml and SetEditMode.
			get
			{
				if (textBody != null)
					return textBody.ReadOnly ? textHtml : HtmlOf(textBody.Text);
				if (webBrowserBody.Document.Body != null)
					return webBrowserBody.Document.Body.InnerHtml;
				else
					return "";
			}
			set
			{
				// In text-box mode the HTML is kept whole for read-only reads while the box shows
				// its text form from TextOf.
				if (textBody != null)
				{
					textHtml = value;
					textBody.Text = TextOf(value);
				}
				else if (webBrowserBody.Document.Body != null)
					webBrowserBody.Document.Body.InnerHtml = value;
			}
		}

		/// <summary>
		/// Key object under which KeyDown handlers are stored in the control's Events list.
		/// </summary>
		private readonly object ObjKeyDown = new object();
		/// <summary>
		/// Declared with new storage, so this event is raised only by OnKeyDown, which
		/// ProcessCmdKey calls for Ctrl+Enter.
		/// </summary>
		public event KeyEventHandler KeyDown
		{
			add
			{
				this.Events.AddHandler(ObjKeyDown, value);
			}
			remove
			{
				this.Events.RemoveHandler(ObjKeyDown, value);
			}
		}
		/// <summary>
		/// 事件触发函数
		/// </summary>
		public void OnKeyDown(KeyEventArgs e)
		{
			// The stored delegate is read each time, so handlers added or removed after
			// construction are honored; with none attached nothing happens.
			KeyEventHandler handler = this.Events[ObjKeyDown] as KeyEventHandler;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		/// <summary>
		/// 事件处理器
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if ((msg.Msg == WM_KEYDOWN) || (msg.Msg == WM_SYSKEYDOWN))
			{
				switch (keyData)
				{
					// Ctrl+Enter is raised as KeyDown and returning true consumes it, so the
					// editor does not receive it as a line break; other keys go through the base
					// processing.
					case Keys.Enter | Keys.Control: //提交
						KeyEventArgs e = new KeyEventArgs(keyData);
						OnKeyDown(e);
						return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
