/*
 * Provides a grid cell editor whose buttons and click behaviour depend on a column's display kind,
 * looked up through BizCommon from a "table|column" string. Setting TableNameAndColName splits the
 * string, reads the kind and the reference expression, and rebuilds the button list; the click
 * handler later relies on the button positions built there. A click then generates a next code,
 * picks, views or clears a picture, opens a date dialog, or opens a dictionary or reference
 * browser, each writing both EditValue and DisplayText back to the editor. Every value is checked
 * against ValidateType when the editor validates, and a mismatch only shows a message.
 */
using System;
using System.ComponentModel;
using System.Data;//dll类库，系统的库
using System.Windows.Forms;//窗口
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using Cyroto.Client.BizUI;
using Cyroto.Client.DicBrowser;
using System.Drawing;
using System.Drawing.Imaging;
using IS.VELVETO.WinUI.DataExpress.Common;
using Cyroto.Common.Encoder;
using System.Xml;
using IS.VELVETO.WinUI.DataExpress;
using Cyroto.Common.BizCommon;
namespace Cyroto.Client.BizUI.TreeListEdit
{
    /// <summary>
    /// Repository settings object for grid cells; its handlers receive the active cell's ButtonEdit
    /// as sender and write their results to that editor.
    /// </summary>
    public partial class GridEditor : RepositoryItemButtonEdit//ButtonEdit
    {
        /// <summary>
        /// Stays 文本框 until a non-empty kind is found for the table and column, and drives both
        /// SetEditorButtons and the branch taken in GridEditor_ButtonClick.
        /// </summary>
        private ColTypesEnum _colDispType = ColTypesEnum.文本框;//数据列的类型
        /// <summary>
        /// Set to true once the column has a non-empty reference expression; it only matters for
        /// the 文本框 and default cases, which then get a single ellipsis button.
        /// </summary>
        private bool _needButton = false;//是否需要按钮
        private string _tableName = "";//数据表名称
        private string _tableNameAndColName = "";//表名和列名的组合
        private string _colName = "";//数据列名称
        /// <summary>
        /// Passed to GetCodeColNextCode for 自动编排 columns, so it must be set before the generate
        /// button is clicked.
        /// </summary>
        private string _upLevelCode = "";//上级编码
        OpenFileDialog of = new OpenFileDialog();
        /// <summary>
        /// The open picture browser, or null when none is open; the view button uses it as a
        /// toggle.
        /// </summary>
        PicBroswer pb = null;
        /// <summary>
        /// Screen point at the editor's lower-left corner, recomputed on each click and used to
        /// place the date, picture and browser windows just under the cell.
        /// </summary>
        Point MouseLocaltion = new Point(0, 0);

        /// <summary>
        /// Chooses the single format check that runs on validation; a value with no branch
        /// in GridEditor_EditValueChanged means no check.
        /// </summary>
        private ValidateTypeEnum _validateType;
        private StyleController _styleController;
        public StyleController MyStyleController
        {
            get { return _styleController; }
            set { _styleController = value; }
        }
        private ToolTipController _toolTipContainer;
        public ToolTipController MyToopTipContainer
        {
            get { return _toolTipContainer; }
            set { _toolTipContainer = value; }
        }
        public string UpLevelCode
        {
            get { return _upLevelCode; }
            set { _upLevelCode = value; }
        }
        public ValidateTypeEnum ValidateType
        {
            get { return _validateType; }
            set { _validateType = value; }
        }
        /// <summary>
        /// Parses _tableNameAndColName and refreshes the column kind and buttons. Only a string
        /// with exactly one '|' replaces the names, so "ORDERS|STATUS" gives table "ORDERS" and
        /// column "STATUS", while "ORDERS" alone leaves earlier names in place. Enum.Parse ignores
        /// case but throws if the kind text names no ColTypesEnum member.
        /// </summary>
        private void setColType()
        {
            string strTableAndCol = _tableNameAndColName;
            string[] tAC = strTableAndCol.Split('|');
            if (tAC.Length == 2)
            {
                _tableName = tAC[0];
                _colName = tAC[1];
            }
            if (_tableName.Length > 0 && _colName.Length > 0)
            {
                string colDispType = BizCommon.GetColDispType(_tableName, _colName);
                if (colDispType != null && colDispType.Length > 0)
                {
                    _colDispType = (ColTypesEnum)Enum.Parse(typeof(ColTypesEnum), colDispType, true);
                    string strRef = BizCommon.GetColRefExpression(_tableName, _colName);
                    _needButton = false;
                    if (strRef != null && strRef.Length > 0)
                    {
                        _needButton = true;
                    }
                    // Runs only when a kind was found, and after _needButton is decided because
                    // the button layout reads it; an empty kind leaves the previous buttons
                    // untouched.
                    SetEditorButtons(_colDispType);
                }
            }
            
        }
        /// <summary>
        /// 要求该设置格式:表名称|数据列名称
        /// </summary>
        [Description("数据表名称和数据列名称，中间用|分开，表名在左面，列名称在后面")]
        public string TableNameAndColName
        {
            get { return _tableNameAndColName; }
            // Setting this property recomputes names, kind and buttons in one step.
            set { _tableNameAndColName = value; setColType(); }
        }

        public string TableName
        {
            get
            {
                return _tableName;
            }
        }
        public string ColName
        {
            get
            {
                return _colName;
            }
        }
        /// <summary>
        /// 数据列的类型
        /// </summary>
        [Description("数据列的自定义类型.")]
        public ColTypesEnum ColDispType
        {
            get
            {
                return _colDispType;
            }
        }
        /// <summary>
        /// Rebuilds the button list from scratch so repeated setup does not stack buttons. Order
        /// matters: for 图片 the click handler treats index 0 as pick, 1 as view and 2 as delete, and
        /// for 自动编排 and the reference cases index 0 is the acting button. 附件 and 引用 get no buttons
        /// here.
        /// </summary>
        private void SetEditorButtons(ColTypesEnum colType)
        {
            var buttons = Buttons;
            buttons.Clear();//清除所有按钮
            EditorButton eb = null;
            switch (colType)
            {
                case ColTypesEnum.文本框://
                    if (_needButton)
                    {
                        eb = new EditorButton(ButtonPredefines.Ellipsis); //1
                        buttons.Add(eb);
                    }
                    break;
                case ColTypesEnum.自动编排:
                    eb = new EditorButton(ButtonPredefines.Combo);//4
                    eb.ToolTip = "生成";
                    if (!buttons.Contains(eb))
                        buttons.Add(eb);
                    break;
                case ColTypesEnum.勾选框:
                    eb = new EditorButton(ButtonPredefines.Glyph);
                    eb.ToolTip = "选择Bool值";
                    buttons.Add(eb);
                    break;
                case ColTypesEnum.日期型:
                    eb = new EditorButton(ButtonPredefines.Ellipsis);
                    eb.ToolTip = "选择日期";
                    buttons.Add(eb);
                    break;
                case ColTypesEnum.引用日期:
                    eb = new EditorButton(ButtonPredefines.Ellipsis);
                    eb.ToolTip = "选择日期";
                    buttons.Add(eb);
                    break;
                case ColTypesEnum.图片:
                    eb = new EditorButton(ButtonPredefines.Ellipsis);
                    eb.ToolTip = "选择图片";
                    buttons.Add(eb);
                    EditorButton eb1 = new EditorButton(ButtonPredefines.Glyph);
                    eb1.ToolTip = "察看图片";
                    buttons.Add(eb1);
                    EditorButton eb2 = new EditorButton(ButtonPredefines.Delete);
                    eb2.ToolTip = "删除图片";
                    buttons.Add(eb2);
                    break;
                case ColTypesEnum.附件:
                    //单独有数据编辑器
                    break;
                case ColTypesEnum.引用:
                    //单独有数据编辑器
                    break;
                default:
                    if (_needButton)
                    {
                        eb = new EditorButton(ButtonPredefines.Ellipsis); //1
                        buttons.Add(eb);
                    }
                    break;
            }
        }

        /// <summary>
        /// Hooks both handlers once per item, so every cell editor created from it validates
        /// changes and handles button clicks.
        /// </summary>
        public GridEditor()
        {
            ButtonClick += new ButtonPressedEventHandler(GridEditor_ButtonClick);//如果是按钮编辑器
            Validating += new CancelEventHandler(GridEditor_EditValueChanged);
        }

        bool IsValidEmail(string strIn)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(strIn,
                @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        }
        /// <summary>
        /// Accepts an area code and number joined by a hyphen, a bare 3 to 8 digit number, a
        /// bracketed area code before the number, or 13 followed by nine digits with an optional
        /// leading 0; for example "010-1234567" and "12345678" pass.
        /// </summary>
        bool IsTel(string strIn)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(strIn, @"(^[0-9]{3,4}\-[0-9]{3,8}$)|(^[0-9]{3,8}$)|(^\([0-9]{3,4}\)[0-9]{3,8}$)|(^0{0,1}13[0-9]{9}$)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
        /// <summary>
        /// Allows one optional leading minus and digits only, so "-42" passes while "4.2" and ""
        /// fail.
        /// </summary>
        bool IsNumeric(string strIn)//是否为整数
        {
            return System.Text.RegularExpressions.Regex.IsMatch(strIn, @"^-?[0-9]\d*$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
        bool IsCard(string strIn)//身份证
        {
            return System.Text.RegularExpressions.Regex.IsMatch(strIn, @"^(\d{15}|\d{17}[\dX])$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
        /// <summary>
        /// The whole text must be a non-zero digit followed by five more digits, so "100080" passes
        /// and "1000801" fails.
        /// </summary>
        bool IsCode(string strIn)//邮政编码
        {
            return System.Text.RegularExpressions.Regex.IsMatch(strIn, @"^[1-9]\d{5}$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        }
        /// <summary>
        /// Runs when the editor validates; a failed check only shows a message and leaves the entered text as
        /// the value.
        /// </summary>
        void GridEditor_EditValueChanged(object sender, EventArgs e)
        {
            ButtonEdit be = sender as ButtonEdit;
            if (be == null)
            {
                return;
            }
           
            if (_validateType == ValidateTypeEnum.电子邮件)
            {
                if (!IsValidEmail(be.Text))
                {
                    MessageBox.Show("不符合Email格式，请重新输入!");
                }
            }
            else if (_validateType == ValidateTypeEnum.电话号码)
            {
                if (!IsTel(be.Text))
                {
                    MessageBox.Show("不符合电话号码格式，请重新输入!");
                }
            }
            else if (_validateType == ValidateTypeEnum.数字)
            {
                if (!IsNumeric(be.Text))
                {
                    MessageBox.Show("不是整数!");
                }
            }
            else if (_validateType == ValidateTypeEnum.身份证)
            {
                if (!IsCard(be.Text))
                {
                    MessageBox.Show("身份证格式不正确!");
                }
            }
            else if (_validateType == ValidateTypeEnum.邮政编码)
            {
                if (!IsCode(be.Text))
                {
                    MessageBox.Show("邮政编码格式不正确!");
                }
            }
        }
        /// <summary>
        /// Dispatches on the column kind fixed by setColType, then on which button position was
        /// pressed.
        /// </summary>
        void GridEditor_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ButtonEdit be = sender as ButtonEdit;
            if (be == null)
            {
                return;
            }

            MouseLocaltion = be.PointToScreen(new Point(0, be.Height));
           
            if (_colDispType == ColTypesEnum.自动编排)//按钮是自动编排
            {
                // Generation only happens while the cell is still empty, so an existing code is
                // never overwritten.
                if (e.Button == be.Properties.Buttons[0])
                {
                    if (be.EditValue != null)
                    {
                        System.Windows.Forms.MessageBox.Show("当前单元格编码已经存在！不允许再自动生成，可以手动更改编码。","提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;//本身已经有值的话，则直接返回，不进行下面的一轮操作。
                    }
                    else
                    {
                        bool havecode = false;
                        
                        // havecode is filled in by BizCommon; the returned code is written only
                        // when it comes back false, otherwise the cell stays empty.
                        string nextcode = BizCommon.GetCodeColNextCode(_tableName, _colName, _upLevelCode, ref havecode);

                        if (havecode == false)//下级编码为空，则直接取后缀部分
                        {
                            be.EditValue = nextcode;
                            be.DisplayText = nextcode;
                        }
                    }

                    return;
                }
            }
            else if (_colDispType == ColTypesEnum.图片)
            {
                if (e.Button == be.Properties.Buttons[0])//选择图片
                {
                    of.Filter = "图片文件(*.BMP;*.JPG;*.JPEG;*.GIF;*.png;*.img)|*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.img";
                    if (of.ShowDialog() != DialogResult.OK)
                        return;
                    Image image = Images.GetImage(of.FileName);//获取本地图片
                    // The chosen file is re-encoded as JPEG and the bytes become the cell value;
                    // the display text is a fixed label rather than the file name.
                    byte[] bytPath = Images.SaveImage(image, ImageFormat.Jpeg);
                    image.Dispose();
                    be.EditValue = bytPath;
                    be.DisplayText = "图片";
                    Buttons[1].Enabled = true;
                    Buttons[2].Enabled = true;

                }
                else if (e.Button == be.Properties.Buttons[1])//查看图片
                {
                    // The view button toggles: the first click opens a browser at the cell with
                    // the stored bytes, the next click closes it and clears pb.
                    if (pb == null)
                    {
                        pb = new PicBroswer(MouseLocaltion);
                        pb.Buffer = be.Getvalue() as byte[];
                        if (pb.Buffer != null)
                            pb.Show();
                        else
                            pb = null;
                    }
                    else
                    {
                        pb.Close();
                        pb = null;

                    }
                }
                else if (e.Button == be.Properties.Buttons[2])
                {
                    // Clearing sets the value to null and disables the view and delete buttons in
                    // this item's own button list.
                    be.DisplayText = "";
                    be.EditValue = null;
                    Buttons[2].Enabled = false;
                    Buttons[1].Enabled = false;
                    
                     return;
                }
            }
            else if (_colDispType == ColTypesEnum.日期型 || _colDispType == ColTypesEnum.引用日期)
            {
                // The date dialog is modal; the cell changes only on OK, taking both the shown
                // text and the underlying value.
                FrmDateEdit fde = new FrmDateEdit(MouseLocaltion);
                fde.ShowDialog();
                if (fde.DialogResult == DialogResult.OK)
                {
                    be.SetValue(fde.dateEdit1.Text, fde.dateEdit1.EditValue);
                }
                fde.Dispose();
            }
            else
            {
                // Any other kind goes to a reference lookup; a column whose RefType is neither
                // DicRef nor Ref gets no action.
                BizCommon.RefType refType = BizCommon.GetRefType(_tableName, _colName);//获取表类型

                string expression;
                if (refType == BizCommon.RefType.DicRef)
                {
                    expression = BizCommon.GetColRefExpression(_tableName, _colName);//获取数据表的表达式
                    if (expression != null && expression.Length > 0)
                    {
                        // For dictionary references the expression is XML whose EXPRESSION/CODE
                        // text names the dictionary to browse; a missing or empty node means the
                        // click does nothing.
                        XmlDocument xd = new XmlDocument();
                        xd.LoadXml(expression);
                        string path = "EXPRESSION/CODE";//获取数据表的表达式
                        XmlNode node = xd.SelectSingleNode(path);//路径
                        if (node != null && node.InnerText != null && node.InnerText.Length > 0)
                        {
                            if (e.Button == be.Properties.Buttons[0])
                            {
                                frmDicBrowser pc = new frmDicBrowser(node.InnerText, MouseLocaltion);//树
                                pc.ShowDialog();
                                if (pc.DialogResult == DialogResult.OK)
                                {
                                    // The browser returns XML: its CODE becomes the stored value
                                    // and its DESCRIPTION the shown text.
                                    string disp = XmlCoder.GetFistNodeInnerText(pc.rXML, "DESCRIPTION");//XML外层套XML
                                    string col = XmlCoder.GetFistNodeInnerText(pc.rXML, "CODE");
                                    be.EditValue = col;
                                    be.DisplayText = disp;
                                }
                                pc.Dispose();
                            }
                        }
                    }
                }
                else if (refType == BizCommon.RefType.Ref)//另一表
                {
                    // Table references pass the whole expression to the browser, which supplies
                    // the stored and displayed values itself.
                    expression = BizCommon.GetColRefExpression(_tableName, _colName);//获取数据表的表达式
                    frmRefBrowser rfb = new frmRefBrowser(expression, MouseLocaltion);
                    rfb.ShowDialog();
                    if (rfb.DialogResult == DialogResult.OK)
                    {
                        be.EditValue = rfb.refCol;
                        be.DisplayText = rfb.refDisp;
                    }
                    rfb.Dispose();
                }
            }
        }

        /// <summary>
        /// Closes the browser that raised the event and clears pb so the next view click opens a
        /// new one.
        /// </summary>
        private void pb_OnFocusLost(object sender, EventArgs e)
        {
            PicBroswer pb = sender as PicBroswer;
            if (pb == null)
            {
                return;
            }
            pb.Close();
            this.pb = null;
        }
    }
}
