/*
 * A card-style input control bound to one table column. It picks its editor buttons from the
 * column's reference metadata and display type, then turns button clicks or key presses into a
 * type-specific picker dialog whose result is written back with SetValue. BindColumns applies
 * column permissions and reloads the comparison operators. SetButtons reads the cached column
 * dictionary and sets DocumentType, DicClass and ColRefExpression, which the click handler reads
 * later. A click raises ButtonClicking first, wraps each dialog in BeforeShowDialog and
 * AfterShowDialog, and ends with ButtonClicked, while ReSetSize lays out the label, comparison box
 * and action buttons on load and on every resize.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Collections;

using System.Diagnostics;
using System.IO;

using System.Xml;

using FarPoint.Win.Spread;

using Cyroto.Bases;


using Cyroto.Client.NewBizUIS;

using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.DicBrowser;
using Cyroto.Client.InputItems;
using Cyroto.Auths.Runtime;
using Cyroto.Interfaces;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;
using Cyroto.Auths.AuthDesigner;
using Cyroto.Common.BizCommon;
using Cyroto.Client.Compents;
namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// Extends CyrotoButton, whose text editor, side panels and button strip it uses, and adds its
    /// own comparison ComboBox and two 19x19 action buttons placed in OtherPanel. Most behaviour is
    /// keyed on the DispType and DocumentType strings rather than on subclasses.
    /// </summary>
    public class NormCardItem : CyrotoButton
    {
        /// <summary>
        /// 标题标签（筛选和全局变量窗体改写其文字）
        /// </summary>
        public new Label label_Name
        {
            // Hides the inherited member with new so callers of this type get the base label
            // through a public property. It returns the same Label instance, so text or colour
            // changes show on the base control.
            get { return base.label_Name; }
        }

        #region 映射

        /// <summary>
        /// Only compared with 1, and only when DispType is FINANCE: any other value makes
        /// SetButtons switch the finance control to Digital display.
        /// </summary>
        private int _HAVEHEADER = 0;
        public int HAVEHEADER
        {
            get
            {
                return _HAVEHEADER;
            }
            set
            {
                _HAVEHEADER = value;
            }
        }
        /// <summary>
        /// Also read only in the FINANCE branch of SetButtons. A value other than 1 selects Header
        /// display, and because that test runs after the HAVEHEADER one, it decides the style
        /// whenever both differ from 1: 0 and 0 ends as Header.
        /// </summary>
        private int _HAVEDATAZONE = 0;
        public int HAVEDATAZONE
        {
            get
            {
                return _HAVEDATAZONE;
            }
            set
            {
                _HAVEDATAZONE = value;
            }
        }
        /// <summary>
        /// Handed to listeners as ButtonArgs.Container on every button event; this class only
        /// stores it.
        /// </summary>
        private SubToolBar _ContainerToolBar;
        /// <summary>
        /// Holds the picture viewer opened by the PICTURE Open button so a later click can close it
        /// before showing a new one; null until the first one is opened.
        /// </summary>
        private PicBroswer pb = null;
        /// <summary>
        /// Created lazily by SetButtons when DispType is FINANCE and then reused; while DispType is
        /// FINANCE, GetValue and SetValue go through it instead of the base editor.
        /// </summary>
        public Cyroto.Norm.UniversalNorm.Controls.FinanceControl FinanceCtrl;
        public SubToolBar ContainerToolBar
        {
            get
            {
                return _ContainerToolBar;
            }
            set
            {
                _ContainerToolBar = value;
            }
        }
        #endregion
        #region 事件声明
        //打开窗口前触发
        object BeforeShowDialogObj = new object();
        /// <summary>
        /// Raised by buttonEdit_ButtonClick and SetRefValue before a modal dialog is shown, with
        /// the dialog in ShowDialogArgs.Dialog; a handler that sets Handled stops the dialog from
        /// opening. Handlers are kept in the inherited Events list under the BeforeShowDialogObj
        /// key, so each instance has its own set.
        /// </summary>
        public event ShowDialogHandler BeforeShowDialog
        {
            add
            {
                base.Events.AddHandler(BeforeShowDialogObj, value);
            }
            remove
            {
                base.Events.RemoveHandler(BeforeShowDialogObj, value);
            }
        }
        /// <summary>
        /// Looks up the combined delegate stored under the key; the as cast yields null when nobody
        /// has subscribed, and then nothing is called.
        /// </summary>
        protected virtual void OnBeforeShowDialog(object sender, ShowDialogArgs e)
        {
            ShowDialogHandler eventDeletage = Events[BeforeShowDialogObj] as ShowDialogHandler;

            if (eventDeletage != null)
            {
                eventDeletage(sender, e);
            }

        }

        //打开窗口后触发
        object AfterShowDialogObj = new object();
        /// <summary>
        /// Raised after the dialog closes but before its result is applied. Setting Handled makes
        /// the caller skip writing the dialog result and go straight to ButtonClicked.
        /// </summary>
        public event ShowDialogHandler AfterShowDialog
        {
            add
            {
                base.Events.AddHandler(AfterShowDialogObj, value);
            }
            remove
            {
                base.Events.RemoveHandler(AfterShowDialogObj, value);
            }
        }

        /// <summary>
        /// Same lookup pattern as OnBeforeShowDialog, under the AfterShowDialogObj key.
        /// </summary>
        protected virtual void OnAfterShowDialog(object sender, ShowDialogArgs e)
        {
            ShowDialogHandler eventDeletage = Events[AfterShowDialogObj] as ShowDialogHandler;

            if (eventDeletage != null)
            {
                eventDeletage(sender, e);
            }

        }

        //窗口内按钮点击触发
        internal object ButtonClickingObj = new object();
        /// <summary>
        /// Cancellable pre-notification for both the OK/delete buttons and the inherited editor
        /// buttons. When a handler sets ButtonArgs.Handled, neither the built-in action nor
        /// ButtonClicked runs.
        /// </summary>
        public event NormButtonClickHandler ButtonClicking
        {
            add
            {
                base.Events.AddHandler(ButtonClickingObj, value);
            }
            remove
            {
                base.Events.RemoveHandler(ButtonClickingObj, value);
            }
        }

        /// <summary>
        /// Public and virtual, so other code can raise the event too. For editor-button clicks b is
        /// null, and the source is identified only by TypeFlag EDITBUTTON.
        /// </summary>
        public virtual void OnButtonClicking(Button b, ButtonArgs e)
        {
            NormButtonClickHandler eventDeletage = Events[ButtonClickingObj] as NormButtonClickHandler;

            if (eventDeletage != null)
            {
                eventDeletage(b, e);
            }

        }
        /// <summary>
        /// Internal key object, so code in the same assembly can reach the ButtonClicked handlers
        /// through Events.
        /// </summary>
        internal object ButtonClickedObj = new object();
        /// <summary>
        /// Raised last on every path through Button_Click and buttonEdit_ButtonClick that
        /// ButtonClicking did not cancel. That includes paths where a dialog event was handled or
        /// there was nothing to open.
        /// </summary>
        public event NormButtonClickHandler ButtonClicked
        {
            add
            {
                base.Events.AddHandler(ButtonClickedObj, value);
            }
            remove
            {
                base.Events.RemoveHandler(ButtonClickedObj, value);
            }
        }

        /// <summary>
        /// Receives the same ButtonArgs instance that was passed to OnButtonClicking, so anything a
        /// ButtonClicking handler set on it is visible here.
        /// </summary>
        public virtual void OnButtonClicked(Button b, ButtonArgs e)
        {
            NormButtonClickHandler eventDeletage = Events[ButtonClickedObj] as NormButtonClickHandler;

            if (eventDeletage != null)
            {
                eventDeletage(b, e);
            }

        }
        #endregion
        #region Smart事件

        private string _PlatformField = "";
        public string PlatformField
        {
            get
            {
                return _PlatformField;
            }
            set
            {
                _PlatformField = value;
            }
        }
        #endregion
        /// <summary>
        /// Builds the parts the designer does not create: the comparison ComboBox and the OK and
        /// delete buttons, both hidden until ShowOKButton or ShowDelButton is set. The Load and
        /// Resize handlers are removed before being added, so each ends up attached once.
        /// </summary>
        public NormCardItem()
        {
            InitializeComponent();

            this.Resize -= new EventHandler(NormCardItem_Resize);
            this.Resize += new EventHandler(NormCardItem_Resize);
            // Entering the text editor may show a help hint, and hiding it resets the buttons; see
            // the two handlers below.
            base.TextEditor.Enter += new EventHandler(buttonEdit_Editor_Enter);
            base.TextEditor.VisibleChanged += new EventHandler(buttonEdit_Editor_VisibleChanged);

            // Width 24 is only the starting value; ReSetSize widens the box to 48 when it places
            // it.
            comboBoxCompare = new ComboBox();
            comboBoxCompare.Visible = false;
            comboBoxCompare.SelectedIndexChanged += new EventHandler(comboBoxCompare_SelectedIndexChanged);
            comboBoxCompare.Width = 24;
            comboBoxCompare.FlatStyle = FlatStyle.Popup;

            // The BindColumns setter rebuilds this list, so the date shortcuts appear only if
            // DispType is DATE or DATETIME at that later call.
            LoadCompares();
            this.Load -= new EventHandler(NormCardItem_Load);
            this.Load += new EventHandler(NormCardItem_Load);

            OKButton = new Button();

            OKButton.Size = new Size(19, 19);
            OKButton.FlatStyle = FlatStyle.Popup;
            // Images come from imageList_2020, whose designer keys put the OK bitmap at index 3
            // and the remove bitmap at index 1.
            OKButton.BackgroundImage = imageList_2020.Images[3];
            // Button_Click passes the Tag on as ButtonArgs.TypeFlag, which is how ButtonClicked
            // handlers tell OK (@OK) from delete (@CANCEL).
            OKButton.Tag = "@OK";

            DelButton = new Button();

            DelButton.Size = new Size(19, 19);
            DelButton.FlatStyle = FlatStyle.Popup;
            DelButton.BackgroundImage = imageList_2020.Images[1];
            DelButton.Tag = "@CANCEL";

            // Both buttons sit in OtherPanel; SetOKDelButtons positions them and sizes the panel
            // according to which are visible.
            base.OtherPanel.Controls.Add(OKButton);
            base.OtherPanel.Controls.Add(DelButton);

            OKButton.Visible = false;
            DelButton.Visible = false;

            OKButton.Click += new EventHandler(Button_Click);
            DelButton.Click += new EventHandler(Button_Click);

            // This subscription routes the editor buttons inherited from the base control to
            // buttonEdit_ButtonClick.
            base.ButtonClick += new ButtonClickHandler(NormCardItem_ButtonClick);
        }

        /// <summary>
        /// Shows a help-video hint when the editor gains focus, but only for a control bound to a
        /// sheet and not hosted inside a MyCell. The video path is the client's local start path
        /// joined to the question's relative VideoPath by a backslash.
        /// </summary>
        void buttonEdit_Editor_Enter(object sender, EventArgs e)
        {
            if (Sheet != null && !(this.Parent is MyCell))
            {
                if (QuestionManager.FindQuestionByKey("快速查询"))
                {
                    QuestionInfo Info = QuestionManager.GetQuestionByKey("快速查询");
                    string VideoPath = ClientLoginInfos.ClientLoginInfo.LocalStartPath + @"\" + Info.VideoPath;
                    CyrotoForm.SendAgentMessage(Info.QuestionID, HelpViewType.VideoLink, VideoPath, "您知道如何快速地查询数据吗？点击此处查看相关视频", VideoPath);
                }
            }
        }
        /// <summary>
        /// Disables the value area when the chosen operator needs no operand. The IS NULL and IS
        /// NOT NULL values contain NULL, and date shortcuts such as TODAY() contain parentheses,
        /// while =, &gt;, &lt;, &gt;=, &lt;= and &lt;&gt; leave it enabled. A null SelectedValue,
        /// as while the data source is replaced, changes nothing.
        /// </summary>
        void comboBoxCompare_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxCompare.SelectedValue == null)
                return;
            string comparesValues = comboBoxCompare.SelectedValue.ToString();
            if (comparesValues.Contains("(") || comparesValues.Contains(")") || comparesValues.Contains("NULL"))
            {
                base.MiddlePanel.Enabled = false;

            }
            else
            {
                base.MiddlePanel.Enabled = true;
            }
        }
        /// <summary>
        /// Shared Click handler for OKButton and DelButton. A button without a Tag is ignored;
        /// otherwise the Tag text is passed as TypeFlag together with this control, its toolbar and
        /// its sheet.
        /// </summary>
        void Button_Click(object sender, EventArgs e)
        {
            Button b = sender as Button;

            if (b.Tag == null)
                return;
            string sender_Tag = b.Tag.ToString();
            ButtonArgs buttonArgs = new ButtonArgs();
            buttonArgs.Sender = b;
            buttonArgs.TypeFlag = sender_Tag;
            buttonArgs.Ctl = this;
            buttonArgs.Container = ContainerToolBar;
            buttonArgs.BindSheet = Sheet;

            // ButtonClicking can cancel: if any handler sets Handled, ButtonClicked is not raised.
            OnButtonClicking(b, buttonArgs);
            if (buttonArgs.Handled)
            {
                return;
            }
            OnButtonClicked(b, buttonArgs);
        }
        /// <summary>
        /// Setting this only toggles the button; the OtherPanel layout follows on the next
        /// ReSetSize, which runs on Load and on Resize.
        /// </summary>
        public bool ShowOKButton
        {
            get
            {
                return OKButton.Visible;
            }
            set
            {
                OKButton.Visible = value;
            }

        }
        /// <summary>
        /// Same as ShowOKButton, for the delete button.
        /// </summary>
        public bool ShowDelButton
        {
            get
            {
                return DelButton.Visible;
            }
            set
            {
                DelButton.Visible = value;
            }
        }

        /// <summary>
        /// Lays out the control once it loads, so HideLabel, ShowComboBox and the action-button
        /// flags set beforehand take effect.
        /// </summary>
        void NormCardItem_Load(object sender, EventArgs e)
        {

            ReSetSize();
        }
        /// <summary>
        /// Rebuilds the operator list as a two-column DataTable bound with NAME shown and VALUE
        /// returned. The data source is cleared first because the Items collection cannot be
        /// changed while a DataSource is set. Eight operators are always added, and for DispType
        /// DATE or DATETIME five function-style values follow, giving 13 rows.
        /// </summary>
        public void LoadCompares()
        {
            comboBoxCompare.DataSource = null;
            comboBoxCompare.Items.Clear();
            comboBoxCompare.Text = "";
            DataTable CompareDataSource = new DataTable();
            CompareDataSource.Columns.Add(new DataColumn("NAME", typeof(string)));
            CompareDataSource.Columns.Add(new DataColumn("VALUE", typeof(string)));
            DataRow dw = CompareDataSource.NewRow();
            dw["NAME"] = "=";
            dw["VALUE"] = "=";
            CompareDataSource.Rows.Add(dw);
            dw = CompareDataSource.NewRow();
            dw["NAME"] = ">";
            dw["VALUE"] = ">";
            CompareDataSource.Rows.Add(dw);
            dw = CompareDataSource.NewRow();
            dw["NAME"] = "<";
            dw["VALUE"] = "<";
            CompareDataSource.Rows.Add(dw);
            dw = CompareDataSource.NewRow();
            dw["NAME"] = ">=";
            dw["VALUE"] = ">=";
            CompareDataSource.Rows.Add(dw);
            dw = CompareDataSource.NewRow();
            dw["NAME"] = "<=";
            dw["VALUE"] = "<=";
            CompareDataSource.Rows.Add(dw);
            dw = CompareDataSource.NewRow();
            // Here the displayed name differs from the value, and SelectedValue returns <>. The
            // two null tests below store padded fragments such as ' IS NOT NULL ' that contain
            // NULL, which comboBoxCompare_SelectedIndexChanged uses to disable the value area.
            dw["NAME"] = "不等于";
            dw["VALUE"] = "<>";
            CompareDataSource.Rows.Add(dw);
            dw = CompareDataSource.NewRow();
            dw["NAME"] = "非空";
            dw["VALUE"] = " IS NOT NULL ";
            CompareDataSource.Rows.Add(dw);
            dw = CompareDataSource.NewRow();
            dw["NAME"] = "空";
            dw["VALUE"] = " IS NULL ";
            CompareDataSource.Rows.Add(dw);
            // Date shortcuts are offered only for these two display types. Their values end in (),
            // which also disables the value area when picked.
            if (DispType == "DATE" || DispType == "DATETIME")
            {
                dw = CompareDataSource.NewRow();
                dw["NAME"] = "今日";
                dw["VALUE"] =

                   "TODAY()";
                CompareDataSource.Rows.Add(dw);
                dw = CompareDataSource.NewRow();
                dw["NAME"] = "本周";
                dw["VALUE"] =
                     "THISWEEK()";
                CompareDataSource.Rows.Add(dw);

                dw = CompareDataSource.NewRow();
                dw["NAME"] = "本月";
                dw["VALUE"] =
                    "THISMONTH()";
                CompareDataSource.Rows.Add(dw);
                dw = CompareDataSource.NewRow();
                dw["NAME"] = "本季度";
                dw["VALUE"] =
                    "THISQUARTER()";
                CompareDataSource.Rows.Add(dw);
                dw = CompareDataSource.NewRow();
                dw["NAME"] = "今年";
                dw["VALUE"] =

                    "THISYEAR()";
                CompareDataSource.Rows.Add(dw);
            }
            // Rows are marked unchanged before binding, so the table carries no pending additions.
            CompareDataSource.AcceptChanges();
            comboBoxCompare.DataSource = CompareDataSource;
            comboBoxCompare.DisplayMember = "NAME";
            comboBoxCompare.ValueMember = "VALUE";
        }

        /// <summary>
        /// When the text editor is hidden, the editor buttons are cleared and the picture box's
        /// click handler runs as if the image had been clicked.
        /// </summary>
        void buttonEdit_Editor_VisibleChanged(object sender, EventArgs e)
        {
            if (!base.TextEditor.Visible)
            {
                ClearButton();
                pictureBox_Click(pictureBox_Image, new EventArgs());
            }

        }
        /// <summary>
        /// Defaults to true, in which case ReSetSize hides the left label panel and never places
        /// the comparison box.
        /// </summary>
        private bool _HideLabel = true;
        public bool HideLabel
        {
            get
            {
                return _HideLabel;
            }
            set
            {
                _HideLabel = value;
            }
        }
        /// <summary>
        /// Backing field; starts false until SetAuth assigns the column's see permission.
        /// </summary>
        bool m_CanDisplay = false;
        /// <summary>
        /// For BIGBINARY and PICTURE columns, false hides only the Open button and shows or hides
        /// New and Delete per CanEdit, so files can still be replaced without being viewed. Other
        /// types hide the whole control on false and show it on true. For the two binary types,
        /// true changes nothing here.
        /// </summary>
        public override bool CanDisplay
        {
            get
            {
                return m_CanDisplay;
            }
            set
            {
                m_CanDisplay = value;
                if (value == false)
                {
                    if (DispType == "BIGBINARY" || DispType == "PICTURE")
                    {
                        VisibleButton(ButtonTypes.Open, false);
                        if (!this.CanEdit)
                        {
                            VisibleButton(ButtonTypes.Delete, false);
                            VisibleButton(ButtonTypes.New, false);
                        }
                        else
                        {
                            VisibleButton(ButtonTypes.Delete, true);
                            VisibleButton(ButtonTypes.New, true);
                        }
                    }
                    else
                    {
                        this.Visible = false;
                    }

                }
                else if (DispType != "BIGBINARY" && DispType != "PICTURE")
                {
                    this.Visible = true;
                }
            }
        }
        bool m_CanEdit = false;
        /// <summary>
        /// Mirrors CanDisplay. For BIGBINARY and PICTURE, false hides New and Delete and shows or
        /// hides Open per CanDisplay, while other types are disabled. SetAuth assigns CanDisplay
        /// before this, so the branch reads the current permission. Example: PICTURE with seeing
        /// allowed and editing denied ends with only Open visible.
        /// </summary>
        public override bool CanEdit
        {
            get
            {
                return m_CanEdit;
            }
            set
            {
                m_CanEdit = value;
                if (value == false)
                {
                    if (DispType == "BIGBINARY" || DispType == "PICTURE")
                    {
                        VisibleButton(ButtonTypes.Delete, false);
                        VisibleButton(ButtonTypes.New, false);
                        if (!this.CanDisplay)
                        {
                            VisibleButton(ButtonTypes.Open, false);
                        }
                        else
                        {
                            VisibleButton(ButtonTypes.Open, true);

                        }
                    }
                    else
                    {
                        this.Enabled = false;
                    }
                }
                else if (DispType != "BIGBINARY" && DispType != "PICTURE")
                {
                    this.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Called on Load, on every Resize, and by SetButtons after the finance control is added.
        /// With HideLabel set, the label and description are switched off and the left panel is
        /// hidden. Otherwise the label is green and the left panel is as wide as the label but at
        /// most 64, so a 90-pixel label gives 64. SetOKDelButtons runs last because it recomputes
        /// widths from the panels placed here.
        /// </summary>
        private void ReSetSize()
        {
            if (HideLabel)
            {
                DisplayRectangle = false;
                DisplayDescription = false;
                base.LeftPanel.Visible = false;
                this.SetStyle();
            }
            else
            {
                this.SetStyle();
                label_Name.ForeColor = Color.Green;
                int startTop = 0;

                int maxWidth = label_Name.Width;
                if (maxWidth > 64) maxWidth = 64;
                base.LeftPanel.Width = maxWidth;
                int startLeft = base.LeftPanel.Right;
                // The box goes right after the left panel and the middle panel is shifted past it.
                // Example: left panel 64, box 48 and a MainControlPanel 170 wide put the box at x
                // 64 and the middle panel at x 112 with width 58.
                if (ShowComboBox)
                {

                    base.MainControlPanel.Controls.Add(comboBoxCompare);
                    comboBoxCompare.Width = 48;
                    comboBoxCompare.Location = new Point(startLeft, startTop);

                    base.MiddlePanel.Location = new Point(startLeft + comboBoxCompare.Width, startTop);

                    base.MiddlePanel.Width = base.MainControlPanel.Width - startLeft - comboBoxCompare.Width;

                }
            }

            SetOKDelButtons();
        }

        /// <summary>
        /// Reserves 20 pixels at the right edge for each visible action button and fits the middle
        /// panel into what remains. Example with both buttons on a 210-wide control: OtherPanel is
        /// 40 wide at x 170 and MainControlPanel is 170. With a 64 left panel, 20 right panel and
        /// 48 box, controlWidth is 132, the middle panel gets 38 and the right panel moves to x
        /// 150.
        /// </summary>
        private void SetOKDelButtons()
        {

            if (this.ShowOKButton && this.ShowDelButton)
            {
                base.OtherPanel.Visible = true;
                base.OtherPanel.Width = 2 * 20;
                base.OtherPanel.Height = this.Height;

                OKButton.Location = new Point(0, 0);
                DelButton.Location = new Point(20, 0);



                int controlWidth = 0;
                if (base.LeftPanel.Visible)
                    controlWidth = controlWidth + base.LeftPanel.Width;
                if (base.RightPanel.Visible)
                    controlWidth = controlWidth + base.RightPanel.Width;
                if (ShowComboBox)
                    controlWidth = controlWidth + comboBoxCompare.Width;

                base.MainControlPanel.Width = this.Width - 2 * 20;
                base.MiddlePanel.Width = base.MainControlPanel.Width - controlWidth;
                base.RightPanel.Left = base.MainControlPanel.Width - base.RightPanel.Width;


                base.OtherPanel.Location = new Point(this.Width - 2 * 20, 0);
            }
            else if (this.ShowOKButton && !this.ShowDelButton)
            {
                // With only the OK button the strip shrinks to 20 pixels; the delete-only branch
                // below does the same with DelButton at x 0.
                base.OtherPanel.Visible = true;
                base.OtherPanel.Width = 20;
                base.OtherPanel.Height = this.Height;

                OKButton.Location = new Point(0, 0);

                int controlWidth = 0;
                if (base.LeftPanel.Visible)
                    controlWidth = controlWidth + base.LeftPanel.Width;
                if (base.RightPanel.Visible)
                    controlWidth = controlWidth + base.RightPanel.Width;
                if (ShowComboBox)
                    controlWidth = controlWidth + comboBoxCompare.Width;

                base.MainControlPanel.Width = this.Width - 20;
                base.MiddlePanel.Width = base.MainControlPanel.Width - controlWidth;
                base.RightPanel.Left = base.MainControlPanel.Width - base.RightPanel.Width;


                base.OtherPanel.Location = new Point(this.Width - 20, 0);
            }
            else if (!this.ShowOKButton && this.ShowDelButton)
            {
                base.OtherPanel.Visible = true;
                base.OtherPanel.Width = 20;
                base.OtherPanel.Height = this.Height;
                DelButton.Location = new Point(0, 0);


                int controlWidth = 0;
                if (base.LeftPanel.Visible)
                    controlWidth = controlWidth + base.LeftPanel.Width;
                if (base.RightPanel.Visible)
                    controlWidth = controlWidth + base.RightPanel.Width;
                if (ShowComboBox)
                    controlWidth = controlWidth + comboBoxCompare.Width;

                base.MainControlPanel.Width = this.Width - 20;
                base.MiddlePanel.Width = base.MainControlPanel.Width - controlWidth;
                base.RightPanel.Left = base.MainControlPanel.Width - base.RightPanel.Width;


                base.OtherPanel.Location = new Point(this.Width - 20, 0);
            }
            else
            {
                // This only hides the strip; MainControlPanel keeps whatever width an earlier
                // layout gave it.
                base.OtherPanel.Visible = false;
            }

        }

        /// <summary>
        /// Scales an original size to fit inside a container while keeping its aspect ratio, using
        /// the smaller of the two scale factors. Example: 100x50 into 200x200 gives factors 2 and
        /// 4, so 200x100; 100x50 into 300x60 gives 3 and 1.2, so 120x60. The int casts truncate the
        /// float results.
        /// </summary>
        private Size GetNewSize(Size OriginalSize, Size ControlSize)
        {
            float originalWidth = (float)OriginalSize.Width;
            float originalHeight = (float)OriginalSize.Height;
            float containerWidth = (float)ControlSize.Width;
            float containerHeight = (float)ControlSize.Height;

            float tempWidth = 0;
            float tempHeight = 0;
            if ((containerWidth / originalWidth) > (containerHeight / originalHeight))
            {
                tempHeight = containerHeight;
                tempWidth = originalWidth * (containerHeight / originalHeight);

            }
            else
            {
                tempWidth = containerWidth;
                tempHeight = originalHeight * (containerWidth / originalWidth);
            }
            return new Size((int)tempWidth, (int)tempHeight);
        }
        /// <summary>
        /// Every resize redoes the full layout, including SetOKDelButtons.
        /// </summary>
        private void NormCardItem_Resize(object sender, EventArgs e)
        {
            ReSetSize();
        }

        /// <summary>
        /// Sheet the control works against: it enables the help hint, is passed to listeners as
        /// BindSheet, and is the target of SetAllREFData.
        /// </summary>
        private SheetView _Sheet;
        public SheetView Sheet
        {
            get
            {
                return _Sheet;
            }
            set
            {
                _Sheet = value;
            }
        }
        private CellControl _Cell;
        public CellControl Cell
        {
            get
            {
                return _Cell;
            }
            set
            {
                _Cell = value;
            }
        }
        private string _ValueDisplayText = "";
        public string ValueDisplayText
        {
            get
            {
                return _ValueDisplayText;
            }
            set
            {
                _ValueDisplayText = value;
            }
        }
        /// <summary>
        /// 得到数据字典类代码
        /// </summary>
        public string DictionaryClassCode
        {
            // Returns DicClass, which SetButtons fills from the CODE node of a REF_DICTIONARY
            // expression; before that it holds whatever the base class set.
            get
            {
                return DicClass;
            }
        }

        /// <summary>
        /// Setting the binding also applies the column's see/edit permissions and rebuilds the
        /// operator list. Both run after the base setter, so they see the state it updated.
        /// </summary>
        public override string BindColumns
        {
            get
            {
                return base.BindColumns;
            }
            set
            {
                base.BindColumns = value;

                this.SetAuth();
                this.LoadCompares();
            }
        }

        /// <summary>
        /// Chooses the editor's buttons and mode from the column metadata. It clears existing
        /// buttons first so repeated calls do not stack them, then looks up the column in cached
        /// Tables[3]. A found row yields a reference (a GLOBLEFIELD code, a bare dictionary class
        /// code or a full XML expression), stored as ColRefExpression with a DocumentType. Without
        /// a row, DispType decides, and key presses are hooked for picker-style types at the end.
        /// </summary>
        public override void SetButtons()
        {
            ClearButton();

            // Returns early only when both TableName and ColName are empty; a single empty name
            // still goes on to the lookup.
            if ((TableName == null || TableName.Length == 0) &&
                (ColName == null || ColName.Length == 0))
            {
                return;
            }

            DataTable CompareColumnsSource = Cache.TableDictionary.Tables[3];
            string Condtion = "tablename ='" + TableName
                + "' AND colname ='" + ColName + "'";
            // Only the first matching row is used if several rows share the same table and column
            // names.
            DataRow[] Rows = CompareColumnsSource.Select(Condtion);
            if (Rows.Length > 0)
            {
                string GloblefieldCode = Rows[0]["GLOBLEFIELD"].ToString();
                string strExp = "";

                // A non-empty GLOBLEFIELD code takes precedence over EXPRESSION. It is wrapped
                // into a REF_GLOBLEFIELD expression, with SecurityElement.Escape replacing
                // characters like & and < so they do not break the document.
                if (!string.IsNullOrEmpty(GloblefieldCode))
                {
                    DocumentType = "REF_GLOBLEFIELD";
                    strExp = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><EXPRESSION FLAG = \"1.0\">" +
                    "<DOCUMENTTYPE>" + "REF_GLOBLEFIELD" + "</DOCUMENTTYPE>" +
                    "<CODE>" + System.Security.SecurityElement.Escape(GloblefieldCode) + "</CODE>" +
                    "<MARKER></MARKER>" +
                    "<DESCRIPTION>" + "性别类" + "</DESCRIPTION>" +

                    "<VIEWSTYLE></VIEWSTYLE>" +
                    "<CONTENT></CONTENT>" +
                    "<TBLCLASS></TBLCLASS>" +
                    "<ORDER></ORDER>" +
                    "<GROUP></GROUP>" +
                    "<TYPEFLAG></TYPEFLAG>" +
                    "<FLAG></FLAG>" +
                    "</EXPRESSION>";
                    ColRefExpression = strExp;

                }
                else
                {
                    // EXPRESSION may hold a bare dictionary class code or a complete XML document,
                    // and the test for the XML declaration tells them apart. A non-empty value
                    // without it, such as a plain class code, is wrapped into a REF_DICTIONARY
                    // expression with that text as CODE.
                    strExp = Rows[0]["EXPRESSION"].ToString().Trim();
                    if (strExp.IndexOf("<?xml version=\"1.0\" encoding=\"utf-8\" ?>") == -1 && !string.IsNullOrEmpty(strExp))
                    {
                        DocumentType = "REF_DICTIONARY";
                        strExp = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><EXPRESSION FLAG = \"1.0\">" +
                        "<DOCUMENTTYPE>" + "REF_DICTIONARY" + "</DOCUMENTTYPE>" +
                        "<CODE>" + strExp + "</CODE>" +
                        "<MARKER></MARKER>" +
                        "<DESCRIPTION>" + "经济类型" + "</DESCRIPTION>" +

                        "<VIEWSTYLE></VIEWSTYLE>" +
                        "<CONTENT></CONTENT>" +
                        "<TBLCLASS></TBLCLASS>" +
                        "<ORDER></ORDER>" +
                        "<GROUP></GROUP>" +
                        "<TYPEFLAG></TYPEFLAG>" +
                        "<FLAG></FLAG>" +
                        "</EXPRESSION>";
                        ColRefExpression = strExp;
                    }
                    else
                    {

                        // Reached when EXPRESSION is empty or already XML. An empty one is fetched
                        // from a text store keyed by the row ID when such a file exists. The
                        // document type is then read from the expression's first DOCUMENTTYPE node
                        // and upper-cased.
                        string id = Rows[0]["ID"].ToString().Trim();
                        if (string.IsNullOrEmpty(strExp))//这里拿的远程数据库
                        {
                            bool txtExist = Cyroto.Client.BizUIS.Classes.DataUtility.HaveTxtFile("SYS_COLREFS", "EXPRESSION", id);
                            if (txtExist)
                            {
                                strExp = Cyroto.Client.BizUIS.Classes.DataUtility.GetTxtDatas("SYS_COLREFS", "ID", id, "EXPRESSION", 10240);
                            }
                        }
                        ColRefExpression = strExp;

                        DocumentType = XmlCoder.GetFistNodeInnerText(strExp, "DOCUMENTTYPE").ToUpper().Trim();
                    }
                }

                // Dictionary references turn off the input method editor and take DicClass from
                // EXPRESSION/CODE; an empty or missing CODE leaves DicClass unchanged.
                if (DocumentType == "REF_DICTIONARY")
                {

                    base.TextEditor.ImeMode = ImeMode.Disable;

                    base.TextEditor.ImeMode = ImeMode.Disable;

                    string strExp1 = strExp;
                    if (strExp1 != null && strExp1.Length > 0)
                    {

                        XmlDocument Doc = new XmlDocument();
                        Doc.LoadXml(strExp1);
                        string XPath = "EXPRESSION/CODE";
                        XmlNode Node = Doc.SelectSingleNode(XPath);
                        if (Node != null && Node.InnerText != null && Node.InnerText.Length > 0)
                            DicClass = Node.InnerText;
                    }


                    #region  下拉数据字典替代方案
                    // Looks in cached Tables[10] for any code of this class that has a non-empty
                    // parent code. If there is none, the dictionary is flat and is offered as a
                    // drop-down instead of the text box. Otherwise a browse button is added and
                    // picking goes through frmDicBrowser.
                    DataTable codetable = Cache.TableDictionary.Tables[10];
                    string str = "codeclass ='" + DicClass + "' and  (parentCode is not  NULL and parentCode <> '') and code is not  NULL";
                    DataRow[] Rows1 = codetable.Select(str);
                    bool isTopLevel = true;
                    if (Rows1 != null && Rows1.Length > 0)
                    {
                        isTopLevel = false;
                    }

                    // Flat dictionary: the rows without a parent code are copied into a
                    // DESCRIPTION/CODE table bound to comboBox_Dic, which shows descriptions and
                    // returns codes. The right panel is hidden while this is rebuilt and shown
                    // again after the text-labelled Open button is added.
                    if (isTopLevel)
                    {
                        str = "codeclass ='" + DicClass + "' and  (parentCode is  NULL or parentCode = '') and code is not  NULL";
                        Rows1 = codetable.Select(str);
                        base.RightPanel.Visible = false;
                        MaintextBox.Visible = false;
                        comboBox_Dic.Visible = true;
                        comboBox_Dic.Items.Clear();
                        DataTable Dtable = new DataTable();
                        Dtable.Columns.Add("DESCRIPTION", typeof(string));
                        Dtable.Columns.Add("CODE", typeof(string));
                        foreach (DataRow Datarw in Rows1)
                        {
                            DataRow DR = Dtable.NewRow();
                            DR["DESCRIPTION"] = Datarw["DESCRIPTION"].ToString();
                            DR["CODE"] = Datarw["CODE"].ToString();
                            Dtable.Rows.Add(DR);
                        }
                        comboBox_Dic.DataSource = Dtable;
                        comboBox_Dic.DisplayMember = "DESCRIPTION";
                        comboBox_Dic.ValueMember = "CODE";


                        ButtonControl bt2 = AddButton(ButtonTypes.Open, "OPEN");
                        NormUtility.PublicToolTipController.SetToolTip(bt2, "点击浏览详细内容");
                        bt2.BackgroundImage = null;
                        bt2.Text = "维护";
                        base.RightPanel.Visible = true;
                    }
                    else
                    {
                        ButtonControl bt = AddButton(ButtonTypes.Open, "OPEN");
                        NormUtility.PublicToolTipController.SetToolTip(bt, "点击浏览详细内容");
                    }
                    #endregion

                }
                else
                {
                    // Any other document type, including REF_GLOBLEFIELD and REF_SHEET, gets a
                    // single Open button; the click handler acts only on REF_DICTIONARY and
                    // REF_SHEET.
                    base.TextEditor.ImeMode = ImeMode.Disable;

                    base.TextEditor.ImeMode = ImeMode.Disable;
                    ButtonControl bt = AddButton(ButtonTypes.Open, "OPEN");
                    NormUtility.PublicToolTipController.SetToolTip(bt, "点击浏览详细内容");
                }

            }
            else
            {

                // FINANCE replaces both inherited editors with a FinanceControl filling the middle
                // panel. It is created only once, its ValueChanged handler is removed before being
                // added so it stays attached once, and ReSetSize runs again to lay out around it.
                if (DispType == "FINANCE")
                {
                    this.TextEditor.Visible = false;
                    this.ComboEditor.Visible = false;

                    if (FinanceCtrl == null)
                    {
                        FinanceCtrl = new Cyroto.Norm.UniversalNorm.Controls.FinanceControl();
                        FinanceCtrl.ValueChanged -= new ValueChangedHanler(item_ValueChanged);
                        FinanceCtrl.ValueChanged += new ValueChangedHanler(item_ValueChanged);
                        FinanceCtrl.Dock = DockStyle.Fill;
                        this.MiddlePanel.Controls.Add(FinanceCtrl);
                        this.ReSetSize();
                    }
                    // HAVEHEADER other than 1 selects Digital, then HAVEDATAZONE other than 1
                    // selects Header, and the second test wins. With both equal to 1 the control's
                    // own default style stays.
                    if (HAVEHEADER != 1)
                        FinanceCtrl.Finance_DisplayStyle = Cyroto.Norm.UniversalNorm.Controls.Displaystyle.Digital;
                    if (HAVEDATAZONE != 1)
                        FinanceCtrl.Finance_DisplayStyle = Cyroto.Norm.UniversalNorm.Controls.Displaystyle.Header;
                }


                // Exactly one branch of this chain runs; a DispType matching none keeps the
                // buttons cleared at the start of the method.
                if (DispType == ColumnDispTypeCanViewEnum.CDT_BIGBINARY.ToString() ||
                    DispType == ColumnDispTypeCanViewEnum.CDT_HTML.ToString() ||
                    DispType == ColumnDispTypeCanViewEnum.CDT_MULITBIGBINARY.ToString() ||
                    DispType == ColumnDispTypeCanViewEnum.CDT_RTF.ToString())//大二进制、html、富文本
                {
                    // View-only types: the editor is read-only and has no buttons, so these values
                    // are neither typed nor picked here.
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ReadOnly = true;
                    ClearButton();

                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_BINARY.ToString())//二进制
                {
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    // BINARY gets add, open and delete buttons, whose ButtonTypes
                    // buttonEdit_ButtonClick switches on; the read-only editor means the value
                    // changes only through them.
                    ButtonControl p_bt1 = AddButton(ButtonTypes.New, "ADD");
                    ButtonControl p_bt2 = AddButton(ButtonTypes.Open, "OPEN");
                    ButtonControl p_bt3 = AddButton(ButtonTypes.Delete, "DELETE");
                    NormUtility.PublicToolTipController.SetToolTip(p_bt1, "点击添加新的文件");
                    NormUtility.PublicToolTipController.SetToolTip(p_bt2, "点击查看此处文件");
                    NormUtility.PublicToolTipController.SetToolTip(p_bt3, "点击删除此处文件");
                    base.TextEditor.ReadOnly = true;
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_COMMENT.ToString())//备注框
                {
                    // Comment fields keep the editor typable and add an Open button that opens the
                    // larger multi-line editor.
                    ButtonControl bt = AddButton(ButtonTypes.Open, "OPEN");
                    NormUtility.PublicToolTipController.SetToolTip(bt, "点击在大的窗口里编辑此单元格");
                    base.EditorFocusFirst = true;
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_BOOL.ToString())//是否
                {
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    // BOOL gets a button that opens the yes/no selector; the subscription at the
                    // end also routes key presses to it.
                    ButtonControl bt = AddButton(ButtonTypes.Open, "OPEN");
                    NormUtility.PublicToolTipController.SetToolTip(bt, "点击可以选择是或者否");
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_BI.ToString())//多文件二进制
                {
                    // These three buttons have no tooltips, and buttonEdit_ButtonClick has no
                    // branch for this DispType, so clicking them only raises the two button
                    // events.
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    AddButton(ButtonTypes.New, "ADD");
                    AddButton(ButtonTypes.Open, "OPEN");
                    AddButton(ButtonTypes.Delete, "DELETE");
                }


                else if (DispType == ColumnDispTypeCanViewEnum.CDT_IPDATE.ToString() ||
                    DispType == ColumnDispTypeCanViewEnum.CDT_TIME.ToString() ||
                    DispType == ColumnDispTypeCanViewEnum.CDT_YEARMONTH.ToString() ||
                    DispType == ColumnDispTypeCanViewEnum.CDT_YEAR.ToString() ||
                    DispType == ColumnDispTypeCanViewEnum.CDT_QUARTER.ToString())//年月，年，季度，时分等
                {
                    // Year, month, quarter and time types get no buttons; input goes through the
                    // editor directly.
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    ClearButton();
                    base.EditorFocusFirst = true;
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_DATE.ToString()
                    || DispType == ColumnDispTypeCanViewEnum.CDT_DATETIME.ToString())//年月日，年月日时分
                {
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    // The Open button opens FrmDateEdit; see the DATE and DATETIME branches of
                    // buttonEdit_ButtonClick.
                    ButtonControl bt = AddButton(ButtonTypes.Open, "OPEN");
                    NormUtility.PublicToolTipController.SetToolTip(bt, "点击此处在时间窗口里选择时间");
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_DYNAMIC.ToString())//动态类型
                {
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    ClearButton();
                    base.TextEditor.ReadOnly = true;
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_DEP.ToString())//部门
                {
                    // Department, position, role and user types make the editor read-only, so the
                    // value can only come from the tree dialog opened by the button or by a key
                    // press.
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    ButtonControl bt = AddButton(ButtonTypes.Open, "OPEN");
                    NormUtility.PublicToolTipController.SetToolTip(bt, "点击此处选择部门");
                    base.TextEditor.ReadOnly = true;
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_DISTANCE.ToString())//距离/有单位
                {
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    // The click branch for DISTANCE writes a fresh GUID string as both text and
                    // value.
                    AddButton(ButtonTypes.Open, "OPEN");
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_EMAIL.ToString())//电子邮件
                {
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    ClearButton();
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_HTTP.ToString())//Http地址
                {
                    ButtonControl bt = AddButton(ButtonTypes.Open, "OPEN");
                    NormUtility.PublicToolTipController.SetToolTip(bt, "点击此处打开网址");
                    base.EditorFocusFirst = true;
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_IMAGEUSER.ToString())//手签
                {
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    // IMAGEUSER and PASSUSER open the signature form, which asks for a user name
                    // and password before anything is stored.
                    ButtonControl bt = AddButton(ButtonTypes.Open, "OPEN");
                    NormUtility.PublicToolTipController.SetToolTip(bt, "点击此处选择用户");
                    base.TextEditor.ReadOnly = true;
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_PASSUSER.ToString())//手签的证书
                {
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    ButtonControl bt = AddButton(ButtonTypes.Open, "OPEN");
                    NormUtility.PublicToolTipController.SetToolTip(bt, "点击此处选择用户");
                    base.TextEditor.ReadOnly = true;
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_PICTURE.ToString())//大图片
                {
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    // PICTURE mirrors BINARY with image-specific tooltips; its Open shows a viewer
                    // window instead of writing a temp file.
                    ButtonControl p_bt1 = AddButton(ButtonTypes.New, "ADD");
                    ButtonControl p_bt2 = AddButton(ButtonTypes.Open, "OPEN");
                    ButtonControl p_bt3 = AddButton(ButtonTypes.Delete, "DELETE");
                    NormUtility.PublicToolTipController.SetToolTip(p_bt1, "点击添加新的图片");
                    NormUtility.PublicToolTipController.SetToolTip(p_bt2, "点击查看此处图片");
                    NormUtility.PublicToolTipController.SetToolTip(p_bt3, "点击删除此处图片");
                    base.TextEditor.ReadOnly = true;


                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_POSITION.ToString())//岗位
                {
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    ButtonControl bt = AddButton(ButtonTypes.Open, "OPEN");
                    NormUtility.PublicToolTipController.SetToolTip(bt, "点击此处选择岗位");
                    base.TextEditor.ReadOnly = true;
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_ROLE.ToString())//角色
                {
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    ButtonControl bt = AddButton(ButtonTypes.Open, "OPEN");
                    NormUtility.PublicToolTipController.SetToolTip(bt, "点击此处选择角色");
                    base.TextEditor.ReadOnly = true;
                }

                else if (DispType == ColumnDispTypeCanViewEnum.CDT_TEXT.ToString())//文本类：小备注
                {
                    ButtonControl bt = AddButton(ButtonTypes.Open, "OPEN");
                    NormUtility.PublicToolTipController.SetToolTip(bt, "点击此处在大的窗口编辑此处单元格");
                    base.EditorFocusFirst = true;
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_USER.ToString())//系统操作员
                {
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    ButtonControl bt = AddButton(ButtonTypes.Open, "OPEN");
                    NormUtility.PublicToolTipController.SetToolTip(bt, "点击此处选择用户");
                    base.TextEditor.ReadOnly = true;
                }
                else if (DispType == "AUTONUM")
                {
                    // AUTONUM is read-only with no buttons.
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ImeMode = ImeMode.Disable;
                    base.TextEditor.ReadOnly = true;
                    ClearButton();
                }
            }

            #region 订阅键盘
            // Picker-style types and dictionary or sheet references receive key presses through
            // NormCardItem_EditorKeyPress, which swallows the character and opens the picker
            // instead. Removing before adding keeps a single subscription however often SetButtons
            // runs.
            if (DocumentType == "REF_DICTIONARY" ||
                DocumentType == "REF_SHEET" || DispType == "DEP"
             || DispType == "POST"
             || DispType == "ROLE"
             || DispType == "USER"
             || DispType == "IMAGEUSER"
             || DispType == "PASSUSER"
             || DispType == "BOOL"
                )
            {
                this.EditorKeyPress -= new EditorKeyPressHandler(NormCardItem_EditorKeyPress);
                this.EditorKeyPress += new EditorKeyPressHandler(NormCardItem_EditorKeyPress);
            }

            #endregion
        }


        void item_ValueChanged(object sender, ValueChangedArgs e)
        {
        }
        /// <summary>
        /// For FINANCE the value comes from the finance control through IItemValue, or is DBNull
        /// when that control has not been created yet; other types use the base editor's value.
        /// </summary>
        public override object GetValue()
        {
            if (DispType == "FINANCE")
            {
                object rValue = System.DBNull.Value;
                if (FinanceCtrl != null)
                {
                    if (FinanceCtrl != null)
                    {
                        IItemValue item = FinanceCtrl as IItemValue;
                        rValue = item.Value;

                    }
                }
                return rValue;
            }
            return base.GetValue();
        }

        /// <summary>
        /// For FINANCE the value goes to the finance control and is dropped if that control does
        /// not exist yet; otherwise the base editor stores it.
        /// </summary>
        public override void SetValue(object Value)
        {
            if (DispType == "FINANCE")
            {

                if (FinanceCtrl != null)
                {
                    if (FinanceCtrl != null)
                    {
                        IItemValue item = FinanceCtrl as IItemValue;
                        item.Value = Value;
                    }
                }

            }
            else
                base.SetValue(Value);



        }
        /// <summary>
        /// Forwards only the key data to buttonEdit_KeyPress.
        /// </summary>
        void NormCardItem_EditorKeyPress(object sender, CyrotoEditorKeyPressEventArgs e)
        {
            this.buttonEdit_KeyPress(sender, e.KeyArg);
        }

        /// <summary>
        /// Reads the column permission for the current TableName and ColName. CanDisplay is set
        /// before CanEdit, and the CanEdit setter's binary-type branch reads CanDisplay, so this
        /// order decides whether the Open button stays visible.
        /// </summary>
        private void SetAuth()
        {
            ColumnAuthType columnAuthType = AuthCommonRuntime.GetColumnAuth(TableName, ColName);
            this.CanDisplay = columnAuthType.PermitSee;
            this.CanEdit = columnAuthType.PermitEdit;
        }

        /// <summary>
        /// Marks every key press handled, so typed characters never reach the editor. Picker types
        /// open their dialog through buttonEdit_ButtonClick with fresh event args, and dictionary
        /// references call LoadDicBaby instead. In this class the handler is subscribed only for
        /// the same types tested here.
        /// </summary>
        protected virtual void buttonEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            if (DocumentType == "REF_SHEET" || DispType == "DEP" ||
              DispType == "POST" ||
              DispType == "ROLE" ||
              DispType == "USER" ||
              DispType == "IMAGEUSER" ||
              DispType == "PASSUSER" ||
              DispType == "BOOL")
            {
                CyrotoButtonEventArgs args = new CyrotoButtonEventArgs();

                buttonEdit_ButtonClick(this, args);
            }
            else if (DocumentType == "REF_DICTIONARY")
            {
                this.LoadDicBaby();
            }

        }
        /// <summary>
        /// Every inherited editor button ends in buttonEdit_ButtonClick, with its ButtonType
        /// carried in the event args.
        /// </summary>
        void NormCardItem_ButtonClick(object sender, CyrotoButtonEventArgs e)
        {
            buttonEdit_ButtonClick(sender, e);
        }

        #region 数据字典

        /// <summary>
        /// Central click handler. It reads the current value, raises cancellable ButtonClicking,
        /// then branches: a non-empty DocumentType means a dictionary or sheet reference, otherwise
        /// DispType picks a dialog or action. Dialog branches position the form, raise
        /// BeforeShowDialog, show it modally, raise AfterShowDialog, and on OK call SetValue with
        /// text first and value second. Handled dialog events and empty stored files return early
        /// after raising ButtonClicked; other paths raise it at the end.
        /// </summary>
        protected virtual void buttonEdit_ButtonClick(object sender, CyrotoButtonEventArgs e)
        {
            // Read once and reused: the date and bool branches seed their dialogs with it, and
            // listeners get it as CellValue.
            object value = Getvalue();
            ButtonArgs buttonArgs = new ButtonArgs();
            buttonArgs.Sender = null;
            // EDITBUTTON with a null Sender marks clicks from the inherited editor buttons, unlike
            // the @OK and @CANCEL tags set in Button_Click.
            buttonArgs.TypeFlag = "EDITBUTTON";
            buttonArgs.Ctl = this;
            buttonArgs.Container = ContainerToolBar;
            buttonArgs.BindSheet = Sheet;
            buttonArgs.CellValue = value;
            buttonArgs.REFFormular = this.RefrenceFormular;
            buttonArgs.REFType = DocumentType;
            buttonArgs.TableName = TableName;
            buttonArgs.ColName = ColName;
            buttonArgs.DispType = DispType;

            OnButtonClicking(null, buttonArgs);
            if (buttonArgs.Handled)
            {
                return;
            }

            if (!string.IsNullOrEmpty(DocumentType))
            {
                if (DocumentType == "REF_DICTIONARY")//参照：数据字典弹出窗体
                {
                    // Nothing opens when SetButtons found no class code, but ButtonClicked is
                    // still raised at the end.
                    if (!string.IsNullOrEmpty(this.DicClass))
                    {
                        // The browser opens at the mouse position and lists all dictionary
                        // entries. On OK the first DESCRIPTION and CODE nodes of its rXML result
                        // are written, the description as text and the code as value.
                        frmDicBrowser FindDic = new frmDicBrowser(DicClass, Cursor.Position);
                        FindDic.constituionType = Cyroto.Client.DicBrowser.frmDicBrowser.constitution.AllDic;
                        Cyroto.Client.BizCommon.SetWinFormPosition(FindDic, this);
                        ShowDialogArgs shadway = new ShowDialogArgs();
                        shadway.Dialog = FindDic;
                        this.OnBeforeShowDialog(this, shadway);
                        if (shadway.Handled)
                        {
                            this.OnButtonClicked(null, buttonArgs);
                            return;
                        }
                        FindDic.ShowDialog();
                        // A fresh ShowDialogArgs is used for AfterShowDialog, so a Handled flag
                        // from before the dialog does not carry over.
                        shadway = new ShowDialogArgs();
                        shadway.Dialog = FindDic;
                        this.OnAfterShowDialog(this, shadway);
                        if (shadway.Handled)
                        {
                            this.OnButtonClicked(null, buttonArgs);
                            return;
                        }
                        if (FindDic.DialogResult == DialogResult.OK)
                        {
                            string rstrDescribe = XmlCoder.GetFistNodeInnerText(FindDic.rXML, "DESCRIPTION");
                            string rstrCode = XmlCoder.GetFistNodeInnerText(FindDic.rXML, "CODE");

                            this.SetValue(rstrDescribe, rstrCode);
                        }
                    }
                }
                else if (DocumentType == "REF_SHEET")
                {
                    // SetRefValue returns the core column value through coreCol and sets Cancel
                    // when the link data is missing, the selection is not rows, or the dialog is
                    // not confirmed. A handled dialog event leaves Cancel false and coreCol
                    // DBNull, which becomes empty text here because DBNull converts to an empty
                    // string.
                    object coreCol;
                    bool Cancel;
                    SetRefValue(this.TableName, this.ColName, out coreCol, out Cancel);

                    if (!Cancel)
                    {
                        string s = "";
                        if (coreCol != null)
                        {
                            s = coreCol.ToString();
                        }
                        this.SetValue(s, coreCol);
                    }
                }
            }
            else
            {

                // DATE: a current value that DateTime.Parse rejects is replaced by today's short
                // date before it seeds the picker, and a null value leaves the picker's default.
                // On OK only the date part is kept, formatted with the current culture's short
                // date pattern for both text and value.
                if (DispType == ColumnDispTypeCanViewEnum.CDT_DATE.ToString())//年月日
                {
                    FrmDateEdit tide = new FrmDateEdit(Cursor.Position);
                    if (value != null)
                    {
                        string date = value.ToString();
                        try
                        {
                            DateTime.Parse(date);
                        }
                        catch
                        {
                            date = System.DateTime.Today.ToShortDateString();
                        }
                        tide.dateEdit1.Value = date;

                    }
                    Cyroto.Client.BizCommon.SetWinFormPosition(tide, this);
                    ShowDialogArgs shadway = new ShowDialogArgs();
                    shadway.Dialog = tide;
                    this.OnBeforeShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }

                    tide.ShowDialog();
                    shadway = new ShowDialogArgs();
                    shadway.Dialog = tide;
                    this.OnAfterShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    if (tide.DialogResult == DialogResult.OK)
                    {
                        DateTime strDate = DateTime.Parse(tide.dateEdit1.EditValue.ToString());
                        this.SetValue(strDate.Date.ToShortDateString(), strDate.Date.ToShortDateString());
                    }

                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_DATETIME.ToString())//年月日时分
                {
                    // DATETIME works like DATE but falls back to the current time and keeps the
                    // full date and time, formatted by DateTime.ToString in the current culture.
                    FrmDateEdit tide = new FrmDateEdit(Cursor.Position);
                    if (value != null)
                    {
                        string date = value.ToString();
                        try
                        {
                            DateTime.Parse(date);
                        }
                        catch
                        {
                            date = System.DateTime.Now.ToString();
                        }
                        tide.dateEdit1.Value = date;
                    }

                    Cyroto.Client.BizCommon.SetWinFormPosition(tide, this);
                    ShowDialogArgs shadway = new ShowDialogArgs();
                    shadway.Dialog = tide;
                    this.OnBeforeShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    tide.ShowDialog();
                    shadway = new ShowDialogArgs();
                    shadway.Dialog = tide;
                    this.OnAfterShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    if (tide.DialogResult == DialogResult.OK)
                    {
                        DateTime strDate = DateTime.Parse(tide.dateEdit1.EditValue.ToString());
                        this.SetValue(strDate.ToString(), strDate.ToString());
                    }

                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_BINARY.ToString())
                {

                    // New opens the file dialog and the chosen file is handled by of_FileOk. That
                    // handler is removed before being added, so repeated clicks attach it once.
                    if (e.ButtonType == ButtonTypes.New)
                    {
                        of.Filter = "所有文件(*.*)|*.*";
                        of.FileOk -= new System.ComponentModel.CancelEventHandler(this.of_FileOk);
                        of.FileOk += new System.ComponentModel.CancelEventHandler(this.of_FileOk);
                        of.ShowDialog();
                    }
                    else if (e.ButtonType == ButtonTypes.Open)
                    {
                        // Open expects the stored value to be a byte array holding a serialized
                        // Hashtable with FileName, Extension and FileData entries. A missing or
                        // empty array, or empty FileData, raises ButtonClicked and stops. No
                        // dialog events are raised in this branch.
                        object tempFileName = this.Getvalue();
                        byte[] tempFile = null;
                        if (tempFileName is byte[])
                            tempFile = tempFileName as byte[];
                        if (tempFile == null || tempFile.Length == 0)
                        {
                            this.OnButtonClicked(null, buttonArgs);
                            return;
                        }
                        Hashtable htTemp = (Hashtable)Serialize.DeSerializeFromBytes(tempFile);
                        string fileName = htTemp["FileName"].ToString();
                        string extension = htTemp["Extension"].ToString();
                        byte[] FileData = htTemp["FileData"] as byte[];
                        if (FileData.Length == 0)
                        {
                            this.OnButtonClicked(null, buttonArgs);
                            return;
                        }

                        // The file gets a random name in the temp folder: the first 16 characters
                        // of a GUID, with its two hyphens turned into underscores, plus the stored
                        // extension, e.g. TEMP_1a2b3c4d_5e6f_7a.pdf. Process.Start then opens it
                        // with the program associated with that extension.
                        string filePath = System.IO.Path.GetTempPath() + @"\TEMP_" + System.Guid.NewGuid().ToString().Substring(0, 16).Replace("-", "_") + extension;
                        System.IO.File.WriteAllBytes(filePath, FileData);
                        System.Diagnostics.Process.Start(filePath);
                    }
                    else if (e.ButtonType == ButtonTypes.Delete)
                    {
                        // Delete stores DBNull with empty text.
                        SetValue("", System.DBNull.Value);
                    }
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_COMMENT.ToString())
                {

                    // COMMENT opens the multi-line editor, seeded with the current value and the
                    // inline editor's caret position; on OK the trimmed text is stored as both
                    // text and value.
                    MulitTxtBoxForm mb = new MulitTxtBoxForm();
                    mb.textBox1.Text = (this.Getvalue()).ToString();
                    mb.textBox1.SelectionStart = base.TextEditor.SelectionStart;
                    Cyroto.Client.BizCommon.SetWinFormPosition(mb, this);
                    ShowDialogArgs shadway = new ShowDialogArgs();
                    shadway.Dialog = mb;
                    this.OnBeforeShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    mb.ShowDialog();
                    shadway = new ShowDialogArgs();
                    shadway.Dialog = mb;
                    this.OnAfterShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    if (mb.DialogResult == DialogResult.OK)
                    {
                        this.SetValue(mb.textBox1.Text.Trim(), mb.textBox1.Text.Trim());
                    }

                }

                else if (DispType == ColumnDispTypeCanViewEnum.CDT_BOOL.ToString())//是否
                {
                    // The selector starts checked only when the current value's text is exactly 1;
                    // on OK it stores one of two display words paired with 1 or 0.
                    BooleanSelector bs = new BooleanSelector(Cursor.Position);
                    bool flag = false;
                    if (value != null && value.ToString() == "1")
                    {
                        flag = true;
                    }
                    bs.Result = flag;
                    Cyroto.Client.BizCommon.SetWinFormPosition(bs, this);
                    ShowDialogArgs shadway = new ShowDialogArgs();
                    shadway.Dialog = bs;
                    this.OnBeforeShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    bs.ShowDialog();
                    shadway = new ShowDialogArgs();
                    shadway.Dialog = bs;
                    this.OnAfterShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    if (bs.DialogResult == DialogResult.OK)
                    {
                        string temp = "否";
                        int storedValue = 0;
                        if (bs.Result == true)
                        {
                            temp = "是";
                            storedValue = 1;
                        }
                        this.SetValue(temp, storedValue);
                    }

                }

                else if (DispType == ColumnDispTypeCanViewEnum.CDT_PICTURE.ToString())//多图片
                {

                    // PICTURE New offers JPEG and GIF filters plus all files, and shares of_FileOk
                    // with BINARY.
                    if (e.ButtonType == ButtonTypes.New)
                    {
                        of.Filter = "Jpeg图像文件(*.jpg)|*.jpg|Gif图像文件(*.gif)|*.gif|所有文件(*.*)|*.*";
                        of.FileOk -= new System.ComponentModel.CancelEventHandler(this.of_FileOk);
                        of.FileOk += new System.ComponentModel.CancelEventHandler(this.of_FileOk);
                        of.ShowDialog();
                    }
                    else if (e.ButtonType == ButtonTypes.Open)
                    {
                        // Open shows the stored bytes in a non-modal viewer; a value that is not a
                        // byte array stops here.
                        byte[] FileBuffer = Getvalue() as byte[];
                        if (FileBuffer == null)
                        {
                            this.OnButtonClicked(null, buttonArgs);
                            return;
                        }
                        // The loop runs at most twice: the first pass closes and clears an
                        // existing viewer, and the next creates and shows a new one, so each
                        // control has at most one viewer open.
                        while (true)
                        {
                            if (pb == null)
                            {
                                pb = new PicBroswer(Cursor.Position);
                                pb.Buffer = FileBuffer;
                                pb.Show();
                                break;
                            }
                            else
                            {
                                pb.Close();
                                pb = null;
                            }
                        }
                    }
                    else if (e.ButtonType == ButtonTypes.Delete)
                    {
                        SetValue("", System.DBNull.Value);
                    }

                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_DISTANCE.ToString())
                {
                    // DISTANCE stores a new GUID string as both text and value, without any dialog
                    // or dialog events.
                    string ReturnValue = System.Guid.NewGuid().ToString();
                    this.SetValue(ReturnValue, ReturnValue);
                }

                else if (DispType == ColumnDispTypeCanViewEnum.CDT_DEP.ToString())//部门
                {
                    // Department picker: a TreeDialog over the AUTHOBJ tree filtered by @DEP. On
                    // OK the returned node text is written as text and the selection text as
                    // value. The position, role and user branches below differ only in TypeFlag
                    // and its description.
                    TreeDialog TD = new TreeDialog();
                    TD.TreeName = "AUTHOBJ";
                    TD.TypeFlag = "@DEP";
                    TD.TypeFlagDesc = "单位";
                    Cyroto.Client.BizCommon.SetWinFormPosition(TD, this);
                    ShowDialogArgs shadway = new ShowDialogArgs();
                    shadway.Dialog = TD;
                    this.OnBeforeShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    TD.ShowDialog();
                    shadway = new ShowDialogArgs();
                    shadway.Dialog = TD;
                    this.OnAfterShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    if (TD.DialogResult == DialogResult.OK)
                    {
                        this.SetValue(TD.ReturnNode.Text, TD.ReturnSelection.Text);
                    }
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_HTTP.ToString())//网址
                {
                    object temp = this.Getvalue();
                    if (temp != null)
                    {
                        string path = temp.ToString();
                        if (!string.IsNullOrEmpty(path))
                        {
                            path = path.TrimStart(" ".ToCharArray());
                            if (path.IndexOf("http://") == 0 || path.IndexOf("https://") == 0)
                            {
                                System.Diagnostics.Process.Start(path);
                            }
                        }
                    }
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_IMAGEUSER.ToString())//用户
                {
                    // IMAGEUSER loops until the signature form is confirmed with a valid password
                    // or given up. Each pass fills in the current user's display name and looks up
                    // the typed name in cached Tables[35], with single quotes doubled for the
                    // filter. An unknown name clears the value and ends as cancelled, a failed
                    // Agent.Login shows a message and asks again, and Cancel ends the loop.
                    SignatureForm frmSig = new SignatureForm();
                    DataRow[] Rows = null;
                    bool canceled = false;
                    while (true)
                    {
                        Cyroto.Client.BizCommon.SetWinFormPosition(frmSig, this);
                        frmSig.comboBox1.Text = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserTrueName;
                        if (frmSig.ShowDialog() == DialogResult.OK)
                        {
                            DataTable dtUser = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[35];
                            Rows = dtUser.Select("TrueNAME = '" + frmSig.comboBox1.Text.Replace("'", "''") + "'");
                            if (Rows.Length == 0)
                            {
                                this.SetValue("", System.DBNull.Value);
                                canceled = true;
                                break;
                            }
                            string Id = Rows[0]["ID"].ToString();
                            if (Cyroto.Services.Agent.Login(frmSig.SelectedValue, frmSig.textBox1.Text))
                            {
                                break;
                            }
                            Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("密码不正确!");

                        }
                        else
                        {
                            canceled = true;
                            break;
                        }
                    }

                    // After a successful login, the matched user's image is read from
                    // SYS_USERS.SIGNIMG and stored with empty text. A missing image, or JudgeUser
                    // being false, clears the value instead.
                    if (!canceled)
                    {
                        if (!JudgeUser)
                            this.SetValue("", System.DBNull.Value);
                        else
                        {
                            byte[] image = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("SYS_USERS", "ID", Rows[0]["ID"].ToString(), "SIGNIMG", 20480);
                            if (image == null || image.Length == 0)
                                this.SetValue("", System.DBNull.Value);
                            else
                                this.SetValue("", image);
                        }
                    }


                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_PASSUSER.ToString())//用户
                {
                    // PASSUSER repeats the IMAGEUSER login loop. An unknown name clears the value
                    // and leaves the loop with canceled still false, so the code after the loop
                    // also runs in that case.
                    SignatureForm frmSig = new SignatureForm();
                    bool canceled = false;
                    while (true)
                    {

                        Cyroto.Client.BizCommon.SetWinFormPosition(frmSig, this);
                        frmSig.comboBox1.Text = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserTrueName;
                        if (frmSig.ShowDialog() == DialogResult.OK)
                        {
                            DataTable dtUser = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[35];
                            DataRow[] Rows = dtUser.Select("TrueNAME = '" + frmSig.comboBox1.Text.Replace("'", "''") + "'");
                            if (Rows.Length == 0)
                            {
                                this.SetValue("", System.DBNull.Value);
                                break;
                            }
                            string Id = Rows[0]["ID"].ToString();
                            if (Cyroto.Services.Agent.Login(frmSig.SelectedValue, frmSig.textBox1.Text))
                            {
                                break;
                            }
                            Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("密码不正确!");
                        }
                        else
                        {
                            canceled = true;
                            break;
                        }
                    }

                    if (!canceled)
                    {
                        if (!JudgeUser)
                            this.SetValue("", System.DBNull.Value);
                        else
                        {
                            // The form's selected value is stored as the value. When it is empty,
                            // the current login's UserName is used as text and the current display
                            // name is put back into the form.
                            string strValue = frmSig.SelectedValue;

                            if (string.IsNullOrEmpty(strValue))
                            {
                                frmSig.comboBox1.Text = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserTrueName;
                                strValue = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
                            }

                            this.SetValue(strValue, frmSig.SelectedValue);

                        }
                    }


                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_POSITION.ToString())//岗位
                {
                    TreeDialog TD = new TreeDialog();
                    TD.TreeName = "AUTHOBJ";
                    TD.TypeFlag = "@POSITION";
                    TD.TypeFlagDesc = "岗位";
                    Cyroto.Client.BizCommon.SetWinFormPosition(TD, this);
                    ShowDialogArgs shadway = new ShowDialogArgs();
                    shadway.Dialog = TD;
                    this.OnBeforeShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    TD.ShowDialog();
                    shadway = new ShowDialogArgs();
                    shadway.Dialog = TD;
                    this.OnAfterShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    if (TD.DialogResult == DialogResult.OK)
                    {
                        this.SetValue(TD.ReturnNode.Text, TD.ReturnSelection.Text);
                    }
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_ROLE.ToString())//角色
                {

                    TreeDialog TD = new TreeDialog();
                    TD.TreeName = "AUTHOBJ";
                    TD.TypeFlag = "@ROLE";
                    TD.TypeFlagDesc = "角色";
                    Cyroto.Client.BizCommon.SetWinFormPosition(TD, this);
                    ShowDialogArgs shadway = new ShowDialogArgs();
                    shadway.Dialog = TD;
                    this.OnBeforeShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    TD.ShowDialog();
                    shadway = new ShowDialogArgs();
                    shadway.Dialog = TD;
                    this.OnAfterShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    if (TD.DialogResult == DialogResult.OK)
                    {
                        this.SetValue(TD.ReturnNode.Text, TD.ReturnSelection.Text);
                    }
                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_TEXT.ToString())//文本类：小备注
                {
                    MulitTxtBoxForm mb = new MulitTxtBoxForm();
                    mb.textBox1.Text = (this.Getvalue()).ToString();
                    mb.textBox1.SelectionStart = base.TextEditor.SelectionStart;
                    Cyroto.Client.BizCommon.SetWinFormPosition(mb, this);
                    ShowDialogArgs shadway = new ShowDialogArgs();
                    shadway.Dialog = mb;
                    this.OnBeforeShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    mb.ShowDialog();
                    shadway = new ShowDialogArgs();
                    shadway.Dialog = mb;
                    this.OnAfterShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    if (mb.DialogResult == DialogResult.OK)
                    {
                        this.SetValue(mb.textBox1.Text.Trim(), mb.textBox1.Text.Trim());
                    }

                }
                else if (DispType == ColumnDispTypeCanViewEnum.CDT_USER.ToString())//系统操作员
                {
                    TreeDialog TD = new TreeDialog();
                    TD.TreeName = "AUTHOBJ";
                    TD.TypeFlag = "@USER";
                    TD.TypeFlagDesc = "用户";
                    Cyroto.Client.BizCommon.SetWinFormPosition(TD, this);
                    ShowDialogArgs shadway = new ShowDialogArgs();
                    shadway.Dialog = TD;
                    this.OnBeforeShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    TD.ShowDialog();
                    shadway = new ShowDialogArgs();
                    shadway.Dialog = TD;
                    this.OnAfterShowDialog(this, shadway);
                    if (shadway.Handled)
                    {
                        this.OnButtonClicked(null, buttonArgs);
                        return;
                    }
                    if (TD.DialogResult == DialogResult.OK)
                    {
                        this.SetValue(TD.ReturnNode.Text, TD.ReturnSelection.Text);
                    }
                }

            }


            // Final notification for every path that did not return early.
            OnButtonClicked(null, buttonArgs);
        }

        /// <summary>
        /// Handles a REF_SHEET reference. The CONTENT node of ColRefExpression is deserialized into
        /// a DataSet whose Tables[0] lists column mappings and whose Tables[1] names the source
        /// table. A selection dialog over that table returns rows, which SetAllREFData copies into
        /// the sheet. The out values start as DBNull and false, and a non-sheet expression returns
        /// with them unchanged.
        /// </summary>
        private void SetRefValue(string TableName, string ColName, out object CoreColValue, out bool Cancel)
        {

            CoreColValue = System.DBNull.Value;
            Cancel = false;
            string DocumentType = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(this.ColRefExpression, "DOCUMENTTYPE");

            if (DocumentType != "REF_SHEET")
                return;
            string Content = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(this.ColRefExpression, "CONTENT");
            DataSet ds = NormUtility.DeSerializeLinkMark(Content);
            if (ds == null)
            {
                Cancel = true;
                return;
            }
            // A reference without a source-table row cannot open a dialog, so it counts as
            // cancelled.
            if (ds.Tables[1].Rows.Count == 0)
            {
                Cancel = true;
                return;
            }
            string strRefTableName = ds.Tables[1].Rows[0]["FROMTABLENAME"].ToString();
            List<string> FromCols = new List<string>();
            // FROMCOL names are collected so the selection dialog knows which source columns the
            // mapping uses.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string fromCol = ds.Tables[0].Rows[i]["FROMCOL"].ToString();
                FromCols.Add(fromCol);
            }
            string strDesc = ds.Tables[1].Rows[0]["FROMTABLEDESC"].ToString();

            MainOrREFTblDataSelect frmTblSelect = new MainOrREFTblDataSelect(strDesc);
            frmTblSelect.ISLoadSheetControl = false;
            frmTblSelect.FromCols = FromCols;
            frmTblSelect.OpenSheets(strRefTableName);
            ShowDialogArgs shadway = new ShowDialogArgs();
            shadway.Dialog = frmTblSelect;
            this.OnBeforeShowDialog(this, shadway);
            // A handled BeforeShowDialog returns with Cancel still false and CoreColValue still
            // DBNull.
            if (shadway.Handled)
            {
                return;
            }
            frmTblSelect.WindowState = FormWindowState.Normal;
            frmTblSelect.StartPosition = FormStartPosition.Manual;
            // The dialog is forced to a normal 260x400 window placed against the text editor.
            frmTblSelect.Width = 260;
            frmTblSelect.Height = 400;

            Cyroto.Client.BizCommon.SetWinFormPosition(frmTblSelect, this.TextEditor);
            frmTblSelect.ShowDialog();
            shadway = new ShowDialogArgs();
            shadway.Dialog = frmTblSelect;
            this.OnAfterShowDialog(this, shadway);
            if (shadway.Handled)
            {
                return;
            }
            #region
            if (frmTblSelect.DialogResult == DialogResult.OK)
            {

                // Only a DataRow array counts as a selection; any other ReturnValue sets Cancel,
                // as a non-OK result does.
                if (frmTblSelect.ReturnValue is DataRow[])
                {
                    DataRow[] pv = frmTblSelect.ReturnValue as DataRow[];
                    SetAllREFData(this.Sheet, TableName, ColName, pv, this.ColRefExpression, out CoreColValue);
                    Cancel = false;

                }
                else
                {
                    Cancel = true;
                }

            }
            else
            {
                Cancel = true;
            }
            #endregion
        }

        /// <summary>
        /// Copies values from the selected rows into the sheet using the mapping in the reference's
        /// CONTENT. For each mapping row, the FROMCOL values of all selected rows that have that
        /// column are joined with semicolons. The core column's result is returned, and also
        /// written to the active cell when the control sits in a MyCell. Other results go to the
        /// ToCol cell.
        /// </summary>
        protected virtual void SetAllREFData(SheetView sheet, string TableName, string ColName, DataRow[] ParentRow, string ColREFExpression, out object CoreColValue)
        {

            CoreColValue = System.DBNull.Value;
            string strMainTableName = TableName;
            string strMainTableColName = ColName;
            string strParentTableName = TableName;
            string strColRefExpression = ColREFExpression;
            string DocumentType = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(strColRefExpression, "DOCUMENTTYPE");
            if (DocumentType != "REF_SHEET")
                return;
            string Content = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(strColRefExpression, "CONTENT");
            DataSet ds = NormUtility.DeSerializeLinkMark(Content);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string FromCol = ds.Tables[0].Rows[i]["FROMCOL"].ToString();
                string ToCol = ds.Tables[0].Rows[i]["TOCOL"].ToString();
                string isCoreCol = ds.Tables[0].Rows[i]["ISCORECOL"].ToString();
                object SetValue = System.DBNull.Value;
                foreach (DataRow pr in ParentRow)
                {
                    if (pr.Table.Columns.Contains(FromCol))
                    {
                        // The running value starts as DBNull, which concatenates as an empty
                        // string, so rows holding A and B give A; and then A;B;.
                        SetValue = SetValue + pr[FromCol].ToString() + ";";
                    }

                }
                // Trailing semicolons are removed. If no selected row had the column, the result
                // is an empty string, not DBNull.
                SetValue = SetValue.ToString().TrimEnd(";".ToCharArray());
                // ISCORECOL is compared case-insensitively after trimming, so True and true both
                // mark the core column; if several rows are marked, the last one sets
                // CoreColValue.
                if (isCoreCol.ToLower().Trim() == "true")
                {
                    if (sheet != null && this.Parent is MyCell)
                    {
                        sheet.ActiveCell.Value = SetValue;
                    }
                    CoreColValue = SetValue;
                }
                else
                {
                    // Without a sheet, only the core column value can be produced.
                    if (sheet == null)
                        continue;
                    ViewType curViewType = NormUtility.GetViewType(sheet);//获得表格类型


                    // CELL views address the target by column name with row -1, other views use
                    // the active row; a column name with no cell is skipped.
                    if (curViewType == ViewType.CELL)
                    {
                        FarPoint.Win.Spread.Cell targetCell = NormUtility.GetCellByColName(sheet, -1, ToCol);
                        if (targetCell == null)
                            continue;
                        targetCell.Value = SetValue;
                    }
                    else
                    {
                        FarPoint.Win.Spread.Cell targetCell = NormUtility.GetCellByColName(sheet, sheet.ActiveRowIndex, ToCol);
                        if (targetCell == null)
                            continue;
                        targetCell.Value = SetValue;
                    }

                }

            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// 是否显示条件比较框
        /// </summary>
        public virtual bool ShowComboBox
        {
            // Mirrors the comparison box's Visible flag; ReSetSize and SetOKDelButtons read it to
            // place the box and subtract its width.
            get { return comboBoxCompare.Visible; }
            set { comboBoxCompare.Visible = value; }
        }
        #endregion
        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in the constructor rather than the designer, and added to MainControlPanel only
        /// by ReSetSize when ShowComboBox is true.
        /// </summary>
        public ComboBox comboBoxCompare;
        private Label label1;
        public Button OKButton;
        public Button DelButton;

        /// <summary>
        /// Filled by InitializeComponent from resources; the constructor uses the images at index 1
        /// and 3 as the button backgrounds.
        /// </summary>
        public System.Windows.Forms.ImageList imageList_2020;

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Cyroto.Norm.UniversalNorm.NormCardItem));
            this.imageList_2020 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Image)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox_Image
            // 
            this.pictureBox_Image.Location = new System.Drawing.Point(91, 0);
            // 
            // TextEditor
            // 
            this.TextEditor.Location = new System.Drawing.Point(91, 0);
            this.TextEditor.Size = new System.Drawing.Size(115, 19);
            // 
            // imageList_2020
            // 
            this.imageList_2020.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_2020.ImageStream")));
            this.imageList_2020.TransparentColor = System.Drawing.Color.White;
            this.imageList_2020.Images.SetKeyName(0, "Select.bmp");
            this.imageList_2020.Images.SetKeyName(1, "Remove.bmp");
            this.imageList_2020.Images.SetKeyName(2, "NewAdd.bmp");
            this.imageList_2020.Images.SetKeyName(3, "NewOK.BMP");
            // 
            // NormCardItem
            // 
            this.Name = "NormCardItem";
            this.Size = new System.Drawing.Size(210, 22);
            this.string_CardItemText = "55";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Image)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
