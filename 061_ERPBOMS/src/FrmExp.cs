/*
 * Shows a modal formula editor in which the user builds an expression from a fixed set of named
 * numeric fields, and hands the edited text back to the caller. A constructor stores the title and
 * any starting expression. Load then fills the embedded ERPFormular control's key dictionary with
 * word-to-token mappings and its field dictionary with typed fields, calls Init with both, and
 * loads the starting expression. OK copies the control's ReturnValue into ResaultForumla and
 * closes with DialogResult.OK. Cancel empties it and closes with DialogResult.Cancel, so callers
 * read ResaultForumla after ShowDialog returns.
 */
using System;
using System.Windows.Forms;

namespace ERPBOMS
{
    public partial class FrmExp : Form
    {
        /// <summary>
        /// Label text shown before the editor. It stays null with the parameterless constructor,
        /// and Load then shows just " =" because concatenating null gives an empty string.
        /// </summary>
        private string _Title = null;
        /// <summary>
        /// Result handed to the caller. It is empty until OK is pressed, and Cancel sets it back to
        /// empty.
        /// </summary>
        private string _ResaultForumla = string.Empty;
        /// <summary>
        /// Starting expression loaded into the editor on Load. It stays empty unless the
        /// two-argument constructor supplied one.
        /// </summary>
        private string _Exp = string.Empty;
        /// <summary>
        /// Leaves both title and expression at their defaults, so the dialog opens with a bare " ="
        /// label and an empty formula.
        /// </summary>
        public FrmExp() {
            InitializeComponent();
        }
        /// <summary>
        /// The title is stored before InitializeComponent, but it is only read in Load, so the
        /// order of these two lines does not affect the label.
        /// </summary>
        public FrmExp(string Title) {
            _Title = Title;
            InitializeComponent();
        }
        /// <summary>
        /// Takes an existing expression so a saved formula can be reopened and edited; it replaces
        /// the control's designer default ReturnValue during Load.
        /// </summary>
        public FrmExp(string Title, string Exp)
        {
            this._Title = Title;
            this._Exp = Exp;
            InitializeComponent();
        }
        /// <summary>
        /// Read-only; only the two button handlers write it, so its value reflects the last button
        /// the user pressed.
        /// </summary>
        public string ResaultForumla
        {
            get { return _ResaultForumla; }
        }

        /// <summary>
        /// Runs once when the form first loads. The dictionaries must be complete before Init is
        /// called, and ReturnValue is set only after Init.
        /// </summary>
        private void FrmExp_Load(object sender, EventArgs e)
        {
            // For example, a title of "实发金额" produces the label "实发金额 =".
            this.lblTitle.Text = _Title + " =";
            
            // Each key is the word the editor offers, and the value is the code token it stands
            // for, such as "如果" for if and "加" for +. Dictionary.Add throws ArgumentException on a
            // key that is already present. A key that also exists in the resource-loaded
            // dictionary, or that is added twice, would therefore stop Load.
            this.erpFormular.KeyDictionary.Add("结束行", ";");
            this.erpFormular.KeyDictionary.Add("如果", "if");
            this.erpFormular.KeyDictionary.Add("此外", "else");
            // Expands into a decimal Math.Round to 2 places with midpoint rounding away from zero,
            // so 2.345 becomes 2.35 and -2.345 becomes -2.35. The cast is followed by an empty
            // pair of parentheses as its operand.
            this.erpFormular.KeyDictionary.Add("round", "System.Math.Round((decimal)(), 2, MidpointRounding.AwayFromZero)");
            this.erpFormular.KeyDictionary.Add("(", "(");
            this.erpFormular.KeyDictionary.Add(")", ")");
            this.erpFormular.KeyDictionary.Add("{", "{");
            this.erpFormular.KeyDictionary.Add("}", "}");
            this.erpFormular.KeyDictionary.Add("=", "=");
            this.erpFormular.KeyDictionary.Add("==", "==");
            this.erpFormular.KeyDictionary.Add(">", ">");
            this.erpFormular.KeyDictionary.Add("<", "<");
            this.erpFormular.KeyDictionary.Add(">=", ">=");
            this.erpFormular.KeyDictionary.Add("<=", "<=");
            this.erpFormular.KeyDictionary.Add("加", "+");
            this.erpFormular.KeyDictionary.Add("减", "-");
            this.erpFormular.KeyDictionary.Add("乘", "*");
            this.erpFormular.KeyDictionary.Add("除", "/");
            this.erpFormular.KeyDictionary.Add("余", "%");

            // A single FieldType variable is refilled with a type and a digit count before each
            // field name is added. The int fields use 0 digits, and the double fields use 2 except
            // where noted.
            PelraTec.FieldType ft = new PelraTec.FieldType();
            ft.type = typeof(int);
            ft.digits = 0;
            // Field names must be unique in this dictionary for the same reason as the keys above:
            // a repeated name makes Add throw.
            this.erpFormular.NewFieldDictionary.Add("等", ft);

            ft.type = typeof(int);
            ft.digits = 0;
            this.erpFormular.NewFieldDictionary.Add("级", ft);

            ft.type = typeof(int);
            ft.digits = 0;
            this.erpFormular.NewFieldDictionary.Add("档", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("基本工资", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("岗位津贴1", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("岗位津贴2", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("岗位津贴", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("岗位津贴_固定", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("岗位津贴_考核", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("项目支付资格津贴", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("基金支付津贴", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("基金支付奖金", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("资格_津贴总额", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("效益", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("考核奖_非效益", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("综合薪酬标准", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("假日加班天数", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("节日加班天数", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("延时加班天数", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("夜间值班天数", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("加班基数", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("夜间值班基数", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("固定加班费", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("考核扣款", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("综合薪酬_实际", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("分拆条件", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("工资", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("奖酬金", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("加班费", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("春节补助", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("事假_天数", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("3天内_病假天数", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("休岗_天数", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("缺勤扣款", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("养老个人", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("失业个人", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("医疗个人", ft);

            // This double field is the only one registered with 0 digits, unlike the 2 used by the
            // other double fields.
            ft.type = typeof(double);
            ft.digits = 0;
            this.erpFormular.NewFieldDictionary.Add("住房个人", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("养老基数07", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("医疗基数07", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("住房基数07", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("补缴保险", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("社保_个人", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("其他补款", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("应发工资", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("应发工资_不含奖酬金", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("个税基数", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("应纳税额", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("税率", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("个调税", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("奖酬金税", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("各项扣款", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("实发金额", ft);

            // An int field, like 等, 级 and 档, and so registered with 0 digits.
            ft.type = typeof(int);
            ft.digits = 0;
            this.erpFormular.NewFieldDictionary.Add("发放形式", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("入卡金额", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("现金", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("改税后应发金额", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("改税后工资应纳税金额", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("工资税前扣减", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("应纳税额x", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("工资个税税率", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("个税", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("改税后奖酬金", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("改税后扣除数", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("应纳税额1", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("奖酬金税1", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("改税后实发金额", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("差额", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("事假天数", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("休岗天数", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("社保个人", ft);

            ft.type = typeof(double);
            ft.digits = 2;
            this.erpFormular.NewFieldDictionary.Add("预支效益", ft);

            // Passes the control's own two dictionaries back to it, after every key and field
            // above has been added.
            this.erpFormular.Init(this.erpFormular.KeyDictionary, this.erpFormular.NewFieldDictionary);
            // Replaces the designer's empty XML default with the caller's expression. The value is
            // an empty string when no expression was passed to the constructor.
            this.erpFormular.ReturnValue = _Exp;
        }

        /// <summary>
        /// Also reached by Escape, because cmdCancel is the form's CancelButton.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            // Clears the result so a caller that ignores DialogResult still gets an empty string
            // after a cancel.
            _ResaultForumla = "";
            this.Close();
        }

        /// <summary>
        /// Also reached by Enter, because cmdOk is the form's AcceptButton.
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            // Takes the control's current ReturnValue as it stands when OK is pressed, with no
            // further processing here.
            _ResaultForumla = this.erpFormular.ReturnValue;
            this.Close();
        }
    }
}
