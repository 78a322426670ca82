/*
 * A field editor with buttons, the base of the card and filter items. Inside MainControlPanel it
 * lays out, left to right, the caption (LeftPanel, label_Name with string_CardItemText), the
 * editor (MiddlePanel: TextEditor, or ComboEditor, comboBox_Dic, pictureBox_Image) and the buttons
 * (RightPanel, filled by AddButton); OtherPanel beside it is left to the subclass. BindColumns
 * ("TABLE.COLUMN") reads the column's display type and caption from the cached SYS_COLUMNS table
 * and calls SetButtons. A button click raises ButtonClick with its ButtonTypes; a key in the
 * editor raises EditorKeyPress. The value is kept apart from the text shown: SetValue(text, value).
 * A file chosen in "of" becomes the value: the bytes for a picture, otherwise the file's name,
 * extension and bytes in a serialized Hashtable.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Interfaces;

namespace Cyroto.Bases
{
    /// <summary>
    /// 按钮类型
    /// </summary>
    public enum ButtonTypes
    {
        New,
        Open,
        Delete
    }

    /// <summary>
    /// 编辑框右侧的按钮
    /// </summary>
    public class ButtonControl : Button
    {
        /// <summary>
        /// 按钮类型
        /// </summary>
        public ButtonTypes ButtonType;
    }

    /// <summary>
    /// 按钮单击事件参数
    /// </summary>
    public class CyrotoButtonEventArgs : EventArgs
    {
        /// <summary>
        /// 单击的按钮类型
        /// </summary>
        public ButtonTypes ButtonType;
    }

    /// <summary>
    /// 编辑框按键事件参数
    /// </summary>
    public class CyrotoEditorKeyPressEventArgs : EventArgs
    {
        /// <summary>
        /// 按键参数
        /// </summary>
        public KeyPressEventArgs KeyArg;
    }

    /// <summary>
    /// Handlers receive the editor's own KeyPressEventArgs in KeyArg, so setting KeyArg.Handled
    /// suppresses the key in the text box.
    /// </summary>
    public delegate void EditorKeyPressHandler(object sender, CyrotoEditorKeyPressEventArgs e);

    /// <summary>
    /// The panels have no docking of their own. SetStyle places them by hand and is run again on
    /// every resize and button change.
    /// </summary>
    public class CyrotoButton : UserControl
    {
        /// <summary>
        /// 按钮单击事件。Declared inside the class, so that subclasses find it before a
        /// delegate of the same name in their own namespace.
        /// </summary>
        public delegate void ButtonClickHandler(object sender, CyrotoButtonEventArgs e);

        public event ButtonClickHandler ButtonClick;
        public event EditorKeyPressHandler EditorKeyPress;

        public Panel MainControlPanel;
        public Panel LeftPanel;
        public Panel MiddlePanel;
        public Panel RightPanel;
        public Panel OtherPanel;
        /// <summary>
        /// The four editors below all fill MiddlePanel. Only the text box starts visible.
        /// </summary>
        protected Label label_Name;
        protected TextBox MaintextBox;
        protected ComboBox comboBox_Dic;
        protected PictureBox pictureBox_Image;
        protected OpenFileDialog of = new OpenFileDialog();
        private ComboBox _ComboEditor;
        /// <summary>
        /// Starts as DBNull.Value, so GetValue before any SetValue, selection or edit returns
        /// DBNull, not null.
        /// </summary>
        private object _Value = DBNull.Value;

        public CyrotoButton()
        {
            this.label_Name = new Label();
            this.label_Name.AutoSize = true;
            this.label_Name.Location = new Point(0, 3);
            this.MaintextBox = new TextBox();
            this.MaintextBox.Dock = DockStyle.Fill;
            this.MaintextBox.TextChanged += new EventHandler(this.MaintextBox_TextChanged);
            this.MaintextBox.KeyPress += new KeyPressEventHandler(this.MaintextBox_KeyPress);
            this._ComboEditor = new ComboBox();
            this._ComboEditor.Dock = DockStyle.Fill;
            // The combo and picture editors start hidden. Only the text box shows until code makes
            // another one visible.
            this._ComboEditor.Visible = false;
            this.comboBox_Dic = new ComboBox();
            this.comboBox_Dic.Dock = DockStyle.Fill;
            this.comboBox_Dic.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_Dic.Visible = false;
            this.comboBox_Dic.SelectionChangeCommitted += new EventHandler(this.comboBox_Dic_SelectionChangeCommitted);
            this.pictureBox_Image = new PictureBox();
            this.pictureBox_Image.Dock = DockStyle.Fill;
            this.pictureBox_Image.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox_Image.Visible = false;
            this.pictureBox_Image.Click += new EventHandler(this.pictureBox_Click);

            this.LeftPanel = new Panel();
            this.LeftPanel.Width = 64;
            this.LeftPanel.Controls.Add(this.label_Name);
            this.MiddlePanel = new Panel();
            this.MiddlePanel.Controls.Add(this.MaintextBox);
            this.MiddlePanel.Controls.Add(this._ComboEditor);
            this.MiddlePanel.Controls.Add(this.comboBox_Dic);
            this.MiddlePanel.Controls.Add(this.pictureBox_Image);
            this.RightPanel = new Panel();
            // Width 0 until buttons are added. SetStyle then sets it to the sum of the visible
            // buttons' widths.
            this.RightPanel.Width = 0;
            this.MainControlPanel = new Panel();
            this.MainControlPanel.Controls.Add(this.LeftPanel);
            this.MainControlPanel.Controls.Add(this.MiddlePanel);
            this.MainControlPanel.Controls.Add(this.RightPanel);
            this.OtherPanel = new Panel();
            this.OtherPanel.Visible = false;
            this.Controls.Add(this.MainControlPanel);
            this.Controls.Add(this.OtherPanel);
            // Resizing the control runs SetStyle, which recomputes the panel sizes.
            this.Resize += new EventHandler(this.CyrotoButton_Resize);
            this.of.FileOk += new CancelEventHandler(this.of_FileOk);
        }

        /// <summary>
        /// 文本编辑框
        /// </summary>
        public TextBox TextEditor
        {
            get { return this.MaintextBox; }
        }

        /// <summary>
        /// 下拉编辑框
        /// </summary>
        public ComboBox ComboEditor
        {
            get { return this._ComboEditor; }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string string_CardItemText
        {
            get { return this.label_Name.Text; }
            set { this.label_Name.Text = value; }
        }

        private bool _DisplayRectangle = true;
        /// <summary>
        /// 是否显示边框
        /// </summary>
        public new bool DisplayRectangle
        {
            get { return _DisplayRectangle; }
            set { _DisplayRectangle = value; }
        }

        private bool _DisplayDescription = true;
        /// <summary>
        /// 是否显示标题
        /// </summary>
        public bool DisplayDescription
        {
            get { return _DisplayDescription; }
            set { _DisplayDescription = value; }
        }

        /// <summary>
        /// 获得焦点时编辑框优先
        /// </summary>
        public bool EditorFocusFirst { get; set; }

        /// <summary>
        /// 表名
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 列名
        /// </summary>
        public string ColName { get; set; }

        /// <summary>
        /// 显示类型（DATE、PICTURE、BINARY等）
        /// </summary>
        public string DispType { get; set; }

        /// <summary>
        /// 参照类型（REF_DICTIONARY、REF_SHEET等）
        /// </summary>
        public string DocumentType { get; set; }

        /// <summary>
        /// 数据字典类代码
        /// </summary>
        public string DicClass { get; set; }

        /// <summary>
        /// 列参照表达式
        /// </summary>
        public string ColRefExpression { get; set; }

        /// <summary>
        /// 参照公式
        /// </summary>
        public string RefrenceFormular { get; set; }

        private bool _JudgeUser = true;
        /// <summary>
        /// 签名时是否取用户的签名图片
        /// </summary>
        public bool JudgeUser
        {
            get { return _JudgeUser; }
            set { _JudgeUser = value; }
        }

        private bool _CanDisplay = true;
        /// <summary>
        /// 是否可见
        /// </summary>
        public virtual bool CanDisplay
        {
            get { return _CanDisplay; }
            set { _CanDisplay = value; }
        }

        private bool _CanEdit = true;
        /// <summary>
        /// 是否可编辑
        /// </summary>
        public virtual bool CanEdit
        {
            get { return _CanEdit; }
            set { _CanEdit = value; }
        }

        private string _BindColumns = "";
        /// <summary>
        /// 绑定列（表名.列名）：取列的显示类型和描述，再设置按钮
        /// </summary>
        public virtual string BindColumns
        {
            get { return _BindColumns; }
            set
            {
                _BindColumns = value;
                // Expects "TABLE.COLUMN" and must not be null. "ORDERS.AMOUNT" gives TableName
                // ORDERS and ColName AMOUNT; a value without a dot gives an empty ColName.
                string[] names = value.Split('.');
                this.TableName = names[0];
                this.ColName = names.Length > 1 ? names[1] : "";
                // Looks the column up in the second table of the cached dictionary. Only the first
                // matching row is used. With no match, DispType and the caption stay as they were,
                // but SetButtons still runs.
                DataRow[] rows = Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + this.TableName + "' AND COLNAME = '" + this.ColName + "'");
                if (rows.Length > 0)
                {
                    this.DispType = rows[0]["DISPTYPE"].ToString();
                    this.string_CardItemText = rows[0]["DESCRIPTION"].ToString();
                }
                SetButtons();
            }
        }

        /// <summary>
        /// 按显示类型设置按钮
        /// </summary>
        public virtual void SetButtons()
        {
            // The base version only removes every button. An override can add buttons to suit
            // DispType after calling it.
            ClearButton();
        }

        /// <summary>
        /// 在编辑框右侧加一个按钮
        /// </summary>
        public ButtonControl AddButton(ButtonTypes ButtonType, string Name)
        {
            ButtonControl button = new ButtonControl();
            button.ButtonType = ButtonType;
            button.Name = Name;
            // New shows "+", Delete shows "-", and Open shows "...".
            button.Text = ButtonType == ButtonTypes.New ? "+" : ButtonType == ButtonTypes.Delete ? "-" : "...";
            button.FlatStyle = FlatStyle.Popup;
            button.Width = 20;
            button.Dock = DockStyle.Left;
            button.Click += new EventHandler(this.Button_Click);
            this.RightPanel.Controls.Add(button);
            // Left-docked controls dock from the back of the z-order. Bringing each new button to
            // the front places it right of the earlier ones. New then Open gives "+" then "...",
            // and a RightPanel 40 wide.
            button.BringToFront();
            SetStyle();
            return button;
        }

        /// <summary>
        /// 清除全部按钮
        /// </summary>
        public void ClearButton()
        {
            this.RightPanel.Controls.Clear();
            SetStyle();
        }

        /// <summary>
        /// 显示或隐藏指定类型的按钮
        /// </summary>
        public void VisibleButton(ButtonTypes ButtonType, bool Visible)
        {
            // Every control in RightPanel is cast to ButtonControl, so only buttons made by
            // AddButton may be placed there. Hidden buttons no longer count toward RightPanel's
            // width.
            foreach (ButtonControl button in this.RightPanel.Controls)
            {
                if (button.ButtonType == ButtonType)
                {
                    button.Visible = Visible;
                }
            }
            SetStyle();
        }

        /// <summary>
        /// 按标题、边框和按钮重排各面板
        /// </summary>
        public void SetStyle()
        {
            this.MainControlPanel.Location = new Point(0, 0);
            this.MainControlPanel.Size = this.Size;
            this.MainControlPanel.BorderStyle = this.DisplayRectangle ? BorderStyle.FixedSingle : BorderStyle.None;
            // Worked example, with a client width of 300: caption shown, so the left part is 64
            // wide; two visible buttons make 40. RightPanel then starts at 260, and MiddlePanel
            // runs from 64 with width 196. Math.Max keeps the width at 0 when the control is too
            // narrow.
            int height = this.MainControlPanel.ClientSize.Height;
            this.LeftPanel.Visible = this.DisplayDescription;
            this.LeftPanel.Location = new Point(0, 0);
            this.LeftPanel.Height = height;
            int buttonsWidth = 0;
            foreach (Control button in this.RightPanel.Controls)
            {
                if (button.Visible)
                {
                    buttonsWidth += button.Width;
                }
            }
            this.RightPanel.Width = buttonsWidth;
            this.RightPanel.Height = height;
            this.RightPanel.Left = this.MainControlPanel.ClientSize.Width - buttonsWidth;
            int left = this.LeftPanel.Visible ? this.LeftPanel.Width : 0;
            this.MiddlePanel.Location = new Point(left, 0);
            this.MiddlePanel.Size = new Size(Math.Max(this.RightPanel.Left - left, 0), height);
        }

        /// <summary>
        /// 值
        /// </summary>
        public object Getvalue()
        {
            // Always returns the stored value. Overrides of GetValue can change what callers see,
            // but this method never changes.
            return _Value;
        }

        public virtual object GetValue()
        {
            return Getvalue();
        }

        public virtual void SetValue(object Value)
        {
            // Null shows as empty text and is stored as null, not DBNull. SetValue(5) shows "5"
            // and stores the int 5.
            SetValue(Value == null ? "" : Value.ToString(), Value);
        }

        /// <summary>
        /// 设置显示的文字和值
        /// </summary>
        public void SetValue(string DisplayText, object Value)
        {
            // The text is set before the value. Setting the text raises TextChanged, which copies
            // the text into _Value while the box is focused and editable. The given value must
            // then overwrite that copy, so reversing the two lines would store the text instead.
            this.MaintextBox.Text = DisplayText;
            _Value = Value;
        }

        /// <summary>
        /// 打开数据字典：一级字典展开下拉框，否则同单击打开按钮
        /// </summary>
        protected void LoadDicBaby()
        {
            // With a visible dictionary combo, its list drops open. Otherwise the request is
            // handled as a click on the Open button.
            if (this.comboBox_Dic.Visible)
            {
                this.comboBox_Dic.DroppedDown = true;
            }
            else
            {
                OnButtonClick(ButtonTypes.Open);
            }
        }

        /// <summary>
        /// 单击图片：同单击打开按钮
        /// </summary>
        protected virtual void pictureBox_Click(object sender, EventArgs e)
        {
            OnButtonClick(ButtonTypes.Open);
        }

        /// <summary>
        /// 选定文件：图片取文件内容，其他取文件名、扩展名和内容
        /// </summary>
        protected virtual void of_FileOk(object sender, CancelEventArgs e)
        {
            // Reads the whole chosen file. For "C:\a\report.pdf" the text shows "report.pdf" and
            // the extension stored is ".pdf".
            byte[] fileData = File.ReadAllBytes(this.of.FileName);
            string fileName = Path.GetFileName(this.of.FileName);
            // The display type is compared with the enum member's name. Only a picture stores the
            // raw bytes; every other type stores the serialized Hashtable.
            if (this.DispType == ColumnDispTypeCanViewEnum.CDT_PICTURE.ToString())
            {
                SetValue(fileName, fileData);
                return;
            }
            Hashtable file = new Hashtable();
            file["FileName"] = fileName;
            file["Extension"] = Path.GetExtension(this.of.FileName);
            file["FileData"] = fileData;
            SetValue(fileName, Serialize.SerializeToBytes(file));
        }

        protected virtual void OnButtonClick(ButtonTypes ButtonType)
        {
            // With no subscribers, clicks and open requests are dropped.
            if (ButtonClick != null)
            {
                CyrotoButtonEventArgs e = new CyrotoButtonEventArgs();
                e.ButtonType = ButtonType;
                ButtonClick(this, e);
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // With EditorFocusFirst set and the text box visible, focus entering the control moves
            // on into the text box.
            if (this.EditorFocusFirst && this.MaintextBox.Visible)
            {
                this.MaintextBox.Focus();
            }
        }

        private void Button_Click(object sender, EventArgs e)
        {
            OnButtonClick(((ButtonControl)sender).ButtonType);
        }

        private void MaintextBox_TextChanged(object sender, EventArgs e)
        {
            // Only the user's typing becomes the value, as the text. Changes made while the box is
            // unfocused or read-only leave the value alone.
            if (!this.MaintextBox.ReadOnly && this.MaintextBox.Focused)
            {
                _Value = this.MaintextBox.Text;
            }
        }

        private void MaintextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (EditorKeyPress != null)
            {
                CyrotoEditorKeyPressEventArgs args = new CyrotoEditorKeyPressEventArgs();
                args.KeyArg = e;
                EditorKeyPress(this, args);
            }
        }

        private void comboBox_Dic_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Raised only for selections the user commits. The shown text and the selected value
            // are stored as a separate pair.
            SetValue(this.comboBox_Dic.Text, this.comboBox_Dic.SelectedValue);
        }

        private void CyrotoButton_Resize(object sender, EventArgs e)
        {
            SetStyle();
        }
    }
}
