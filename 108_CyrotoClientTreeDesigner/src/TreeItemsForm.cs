/*
 * Collects the settings for one navigation-tree level. The caller reads or fills the public
 * controls directly, and reads them back once the dialog closes with OK. Four button editors open
 * a column-picker dialog and write the chosen column as "table.column". The relation editor
 * instead opens a wizard, seeded with the table from the code or reference column, and the sort
 * editor limits its picker to that same table. So the code or reference column should be filled
 * first, and TreeName should be set before the relation wizard is used. Text typed into the marker
 * box is forced to upper case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.Wizard;

namespace Cyroto.Client.TreeDesigner
{
    /// <summary>
    /// Every editable control is public, so a caller can preload values before ShowDialog and read
    /// them after it returns OK.
    /// </summary>
    public class TreeItemsForm : System.Windows.Forms.Form
    {
        #region 控件定义
        public System.Windows.Forms.GroupBox groupBox2;
        public BizUI.TreeListEdit.BizCommonButtonEditor bizCommonButtonEditor4;
        private System.Windows.Forms.Label label12;
        public BizUI.TreeListEdit.BizCommonButtonEditor bizCommonButtonEditor3;
        public BizUI.TreeListEdit.BizCommonButtonEditor bizCommonButtonEditor2;
        public BizUI.TreeListEdit.BizCommonButtonEditor bizCommonButtonEditor1;
        /// <summary>
        /// Accepts 0 to 10000, because Maximum is set to 10000 and Minimum keeps its default of 0.
        /// </summary>
        public System.Windows.Forms.NumericUpDown numOder;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.TextBox txtSign;
        public System.Windows.Forms.Button button2;
        public System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Same 0 to 10000 range as the order box.
        /// </summary>
        public System.Windows.Forms.NumericUpDown numImageIndex;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.TextBox txtChargeCode;
        public System.Windows.Forms.TextBox txtNodeClass;
        public System.Windows.Forms.TextBox txtNodedll;
        public System.Windows.Forms.TextBox txtDescription;
        public System.Windows.Forms.RadioButton rdoOnlyYes;
        public System.Windows.Forms.RadioButton rdoOnlyNo;
        public BizUI.TreeListEdit.BizCommonButtonEditor txtOrderCol;
        #endregion

        #region 成员变量
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds the tree name. It stays null unless the caller sets TreeName, and it is only
        /// passed on to the relation wizard.
        /// </summary>
        private string _TreeName;
        #endregion
        #region 构造函数
        public TreeItemsForm()
        {
            // Every control field is null until this call creates it. Because the button editors
            // are built with this.components, that container later owns and disposes them.
            InitializeComponent();
        }
        #endregion

        #region 析构函数
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion 

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject2 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject3 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject4 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject5 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtOrderCol = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.rdoOnlyNo = new System.Windows.Forms.RadioButton();
            this.rdoOnlyYes = new System.Windows.Forms.RadioButton();
            this.txtNodeClass = new System.Windows.Forms.TextBox();
            this.txtNodedll = new System.Windows.Forms.TextBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtChargeCode = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numImageIndex = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.bizCommonButtonEditor4 = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.label12 = new System.Windows.Forms.Label();
            this.bizCommonButtonEditor3 = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.bizCommonButtonEditor2 = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.bizCommonButtonEditor1 = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.numOder = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txtSign = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderCol.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImageIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bizCommonButtonEditor4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bizCommonButtonEditor3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bizCommonButtonEditor2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bizCommonButtonEditor1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOder)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtOrderCol);
            this.groupBox2.Controls.Add(this.rdoOnlyNo);
            this.groupBox2.Controls.Add(this.rdoOnlyYes);
            this.groupBox2.Controls.Add(this.txtNodeClass);
            this.groupBox2.Controls.Add(this.txtNodedll);
            this.groupBox2.Controls.Add(this.txtDescription);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.txtChargeCode);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.numImageIndex);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.bizCommonButtonEditor4);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.bizCommonButtonEditor3);
            this.groupBox2.Controls.Add(this.bizCommonButtonEditor2);
            this.groupBox2.Controls.Add(this.bizCommonButtonEditor1);
            this.groupBox2.Controls.Add(this.numOder);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.txtSign);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(570, 414);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "树项表";
            // 
            // txtOrderCol
            // 
            this.txtOrderCol.AutoREF = false;
            this.txtOrderCol.ColDispType = Cyroto.Client.ColTypesEnum.ColName;
            this.txtOrderCol.ColRefExpression = "";
            this.txtOrderCol.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.txtOrderCol.EditValue = valueObject1;
            this.txtOrderCol.InitGuid = true;
            this.txtOrderCol.Location = new System.Drawing.Point(168, 234);
            this.txtOrderCol.Name = "txtOrderCol";
            this.txtOrderCol.NotInitButtons = true;
            this.txtOrderCol.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.txtOrderCol.RowID = null;
            this.txtOrderCol.Size = new System.Drawing.Size(383, 19);
            this.txtOrderCol.SourceView = null;
            this.txtOrderCol.TabIndex = 37;
            this.txtOrderCol.TableNameAndColName = "SYS_TREEITEMS|REFCOL";
            this.txtOrderCol.UpLevelCode = "";
            this.txtOrderCol.ValidateType = Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum.None;
            this.txtOrderCol.Value = "";
            this.txtOrderCol.ButtonClicked += new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonClickedHandler(this.txtOrderCol_ButtonClicked);
            // 
            // rdoOnlyNo
            // 
            this.rdoOnlyNo.AutoSize = true;
            this.rdoOnlyNo.Checked = true;
            this.rdoOnlyNo.Location = new System.Drawing.Point(265, 384);
            this.rdoOnlyNo.Name = "rdoOnlyNo";
            this.rdoOnlyNo.Size = new System.Drawing.Size(35, 16);
            this.rdoOnlyNo.TabIndex = 36;
            this.rdoOnlyNo.TabStop = true;
            this.rdoOnlyNo.Text = "否";
            this.rdoOnlyNo.UseVisualStyleBackColor = true;
            // 
            // rdoOnlyYes
            // 
            this.rdoOnlyYes.AutoSize = true;
            this.rdoOnlyYes.Location = new System.Drawing.Point(176, 386);
            this.rdoOnlyYes.Name = "rdoOnlyYes";
            this.rdoOnlyYes.Size = new System.Drawing.Size(35, 16);
            this.rdoOnlyYes.TabIndex = 35;
            this.rdoOnlyYes.TabStop = true;
            this.rdoOnlyYes.Text = "是";
            this.rdoOnlyYes.UseVisualStyleBackColor = true;
            // 
            // txtNodeClass
            // 
            this.txtNodeClass.Location = new System.Drawing.Point(168, 349);
            this.txtNodeClass.Name = "txtNodeClass";
            this.txtNodeClass.Size = new System.Drawing.Size(383, 21);
            this.txtNodeClass.TabIndex = 34;
            // 
            // txtNodedll
            // 
            this.txtNodedll.Location = new System.Drawing.Point(168, 319);
            this.txtNodedll.Name = "txtNodedll";
            this.txtNodedll.Size = new System.Drawing.Size(383, 21);
            this.txtNodedll.TabIndex = 33;
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(168, 287);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(383, 21);
            this.txtDescription.TabIndex = 32;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(17, 296);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(143, 12);
            this.label14.TabIndex = 31;
            this.label14.Text = "描述(格式-字符串)    ：";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(17, 328);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(143, 12);
            this.label13.TabIndex = 30;
            this.label13.Text = "节点动态库(格式-dll) ：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(17, 358);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(143, 12);
            this.label7.TabIndex = 29;
            this.label7.Text = "节点类库(格式-类)    ：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(17, 388);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(143, 12);
            this.label5.TabIndex = 28;
            this.label5.Text = "仅参照描述           ：";
            // 
            // txtChargeCode
            // 
            this.txtChargeCode.Location = new System.Drawing.Point(168, 259);
            this.txtChargeCode.Name = "txtChargeCode";
            this.txtChargeCode.Size = new System.Drawing.Size(383, 21);
            this.txtChargeCode.TabIndex = 26;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 268);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(143, 12);
            this.label3.TabIndex = 24;
            this.label3.Text = "调度编码\u3000           ：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 238);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(143, 12);
            this.label2.TabIndex = 23;
            this.label2.Text = "排序字段(格式-表点列)：";
            // 
            // numImageIndex
            // 
            this.numImageIndex.Location = new System.Drawing.Point(168, 199);
            this.numImageIndex.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numImageIndex.Name = "numImageIndex";
            this.numImageIndex.Size = new System.Drawing.Size(383, 21);
            this.numImageIndex.TabIndex = 22;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 208);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 12);
            this.label1.TabIndex = 21;
            this.label1.Text = "图案索引(格式-整数)  ：";
            // 
            // bizCommonButtonEditor4
            // 
            this.bizCommonButtonEditor4.AutoREF = false;
            this.bizCommonButtonEditor4.ColDispType = Cyroto.Client.ColTypesEnum.ColName;
            this.bizCommonButtonEditor4.ColRefExpression = "";
            this.bizCommonButtonEditor4.DisplayText = "";
            valueObject2.DisplayText = "";
            valueObject2.EditValue = "";
            this.bizCommonButtonEditor4.EditValue = valueObject2;
            this.bizCommonButtonEditor4.InitGuid = true;
            this.bizCommonButtonEditor4.Location = new System.Drawing.Point(168, 171);
            this.bizCommonButtonEditor4.Name = "bizCommonButtonEditor4";
            this.bizCommonButtonEditor4.NotInitButtons = true;
            this.bizCommonButtonEditor4.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.bizCommonButtonEditor4.RowID = null;
            this.bizCommonButtonEditor4.Size = new System.Drawing.Size(383, 19);
            this.bizCommonButtonEditor4.SourceView = null;
            this.bizCommonButtonEditor4.TabIndex = 20;
            this.bizCommonButtonEditor4.TableNameAndColName = "SYS_TREEITEMS|REFCOL";
            this.bizCommonButtonEditor4.UpLevelCode = "";
            this.bizCommonButtonEditor4.ValidateType = Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum.None;
            this.bizCommonButtonEditor4.Value = "";
            this.bizCommonButtonEditor4.ButtonClicked += new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonClickedHandler(this.bizCommonButtonEditor4_ButtonClicked);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(17, 178);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(143, 12);
            this.label12.TabIndex = 19;
            this.label12.Text = "参照列(格式-表点列)  ：";
            // 
            // bizCommonButtonEditor3
            // 
            this.bizCommonButtonEditor3.AutoREF = false;
            this.bizCommonButtonEditor3.ColDispType = Cyroto.Client.ColTypesEnum.ColName;
            this.bizCommonButtonEditor3.ColRefExpression = "";
            this.bizCommonButtonEditor3.DisplayText = "";
            valueObject3.DisplayText = "";
            valueObject3.EditValue = "";
            this.bizCommonButtonEditor3.EditValue = valueObject3;
            this.bizCommonButtonEditor3.InitGuid = true;
            this.bizCommonButtonEditor3.Location = new System.Drawing.Point(168, 141);
            this.bizCommonButtonEditor3.Name = "bizCommonButtonEditor3";
            this.bizCommonButtonEditor3.NotInitButtons = true;
            this.bizCommonButtonEditor3.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.bizCommonButtonEditor3.RowID = null;
            this.bizCommonButtonEditor3.Size = new System.Drawing.Size(383, 19);
            this.bizCommonButtonEditor3.SourceView = null;
            this.bizCommonButtonEditor3.TabIndex = 18;
            this.bizCommonButtonEditor3.TableNameAndColName = "SYS_TREEITEMS|CONNECTFIELD";
            this.bizCommonButtonEditor3.UpLevelCode = "";
            this.bizCommonButtonEditor3.ValidateType = Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum.None;
            this.bizCommonButtonEditor3.Value = "";
            this.bizCommonButtonEditor3.ButtonClicked += new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonClickedHandler(this.bizCommonButtonEditor3_ButtonClicked);
            // 
            // bizCommonButtonEditor2
            // 
            this.bizCommonButtonEditor2.AutoREF = false;
            this.bizCommonButtonEditor2.ColDispType = Cyroto.Client.ColTypesEnum.ColName;
            this.bizCommonButtonEditor2.ColRefExpression = "";
            this.bizCommonButtonEditor2.DisplayText = "";
            valueObject4.DisplayText = "";
            valueObject4.EditValue = "";
            this.bizCommonButtonEditor2.EditValue = valueObject4;
            this.bizCommonButtonEditor2.InitGuid = true;
            this.bizCommonButtonEditor2.Location = new System.Drawing.Point(168, 111);
            this.bizCommonButtonEditor2.Name = "bizCommonButtonEditor2";
            this.bizCommonButtonEditor2.NotInitButtons = true;
            this.bizCommonButtonEditor2.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.bizCommonButtonEditor2.RowID = null;
            this.bizCommonButtonEditor2.Size = new System.Drawing.Size(383, 19);
            this.bizCommonButtonEditor2.SourceView = null;
            this.bizCommonButtonEditor2.TabIndex = 17;
            this.bizCommonButtonEditor2.TableNameAndColName = "SYS_TREEITEMS|DESCCOL";
            this.bizCommonButtonEditor2.UpLevelCode = "";
            this.bizCommonButtonEditor2.ValidateType = Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum.None;
            this.bizCommonButtonEditor2.Value = "";
            this.bizCommonButtonEditor2.ButtonClicked += new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonClickedHandler(this.bizCommonButtonEditor2_ButtonClicked);
            // 
            // bizCommonButtonEditor1
            // 
            this.bizCommonButtonEditor1.AutoREF = false;
            this.bizCommonButtonEditor1.ColDispType = Cyroto.Client.ColTypesEnum.ColName;
            this.bizCommonButtonEditor1.ColRefExpression = "";
            this.bizCommonButtonEditor1.DisplayText = "";
            valueObject5.DisplayText = "";
            valueObject5.EditValue = "";
            this.bizCommonButtonEditor1.EditValue = valueObject5;
            this.bizCommonButtonEditor1.InitGuid = true;
            this.bizCommonButtonEditor1.Location = new System.Drawing.Point(168, 81);
            this.bizCommonButtonEditor1.Name = "bizCommonButtonEditor1";
            this.bizCommonButtonEditor1.NotInitButtons = true;
            this.bizCommonButtonEditor1.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.bizCommonButtonEditor1.RowID = null;
            this.bizCommonButtonEditor1.Size = new System.Drawing.Size(383, 19);
            this.bizCommonButtonEditor1.SourceView = null;
            this.bizCommonButtonEditor1.TabIndex = 16;
            this.bizCommonButtonEditor1.TableNameAndColName = "SYS_TREEITEMS|CODECOL";
            this.bizCommonButtonEditor1.UpLevelCode = "";
            this.bizCommonButtonEditor1.ValidateType = Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum.None;
            this.bizCommonButtonEditor1.Value = "";
            this.bizCommonButtonEditor1.ButtonClicked += new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonClickedHandler(this.bizCommonButtonEditor1_ButtonClicked);
            // 
            // numOder
            // 
            this.numOder.Location = new System.Drawing.Point(168, 28);
            this.numOder.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numOder.Name = "numOder";
            this.numOder.Size = new System.Drawing.Size(383, 21);
            this.numOder.TabIndex = 15;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(17, 28);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(143, 12);
            this.label9.TabIndex = 13;
            this.label9.Text = "顺序(格式-整数)      ：";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(17, 148);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(143, 12);
            this.label11.TabIndex = 9;
            this.label11.Text = "关系字段(多种格式)   ：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(17, 118);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(143, 12);
            this.label6.TabIndex = 7;
            this.label6.Text = "描述列(格式-表点列)  ：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(17, 88);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(143, 12);
            this.label8.TabIndex = 4;
            this.label8.Text = "编码列(格式-表点列)  ：";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(17, 58);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(143, 12);
            this.label10.TabIndex = 2;
            this.label10.Text = "标记(格式-比如@TABLE)：";
            // 
            // txtSign
            // 
            this.txtSign.Location = new System.Drawing.Point(168, 54);
            this.txtSign.Name = "txtSign";
            this.txtSign.Size = new System.Drawing.Size(383, 21);
            this.txtSign.TabIndex = 0;
            this.txtSign.TextChanged += new System.EventHandler(this.txtSign_TextChanged);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(507, 434);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 7;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(381, 434);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "确定(&O)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // TreeItemsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(595, 462);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TreeItemsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "树项分析";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderCol.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImageIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bizCommonButtonEditor4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bizCommonButtonEditor3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bizCommonButtonEditor2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bizCommonButtonEditor1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOder)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region 外部属性
        /// <summary>
        /// 树名
        /// </summary>
        public string TreeName
        {
            get { return _TreeName; }
            set { _TreeName = value; }
        }
        #endregion

        #region 事件
        /// <summary>
        /// Fills the code column. The picked node's Tag holds the column, and its parent's Tag
        /// holds the table. Any exception, such as a node with no parent or a Tag that is not a
        /// Selection, is caught and ignored, and the editor text is left unchanged.
        /// </summary>
        private void bizCommonButtonEditor1_ButtonClicked(object sender, BizUI.TreeListEdit.BizCommonButtonEditor.ButtonArgs e)
        {
            try
            { 
              // The picker opens only when the editor's arguments report the click as not already
              // handled.
              if( !e.Hanled )
              {
                  NewBizUIS.ColumnsTreeDialog tf = new NewBizUIS.ColumnsTreeDialog();
                  tf.TypeFlag = "@COLUMNS";
                  tf.TypeFlagDesc = "字段";
                  BizCommon.SetWinFormPosition(tf, bizCommonButtonEditor1, false);
                  tf.ShowDialog();
                  if (tf.DialogResult == DialogResult.OK)
                  {
                      // For example, picking column node CODE under table node ORG sets the text
                      // to "ORG.CODE".
                      string tableName = (tf.ReturnNode.Parent.Tag as Selection).Value;
                      string colName = (tf.ReturnNode.Tag as Selection).Value;
                      bizCommonButtonEditor1.Text = tableName + "." + colName;
                  }               
                  tf.Dispose();
              }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Same flow as the code column picker, but writes into the description column editor.
        /// </summary>
        private void bizCommonButtonEditor2_ButtonClicked(object sender, BizUI.TreeListEdit.BizCommonButtonEditor.ButtonArgs e)
        {
            try
            {
                if( !e.Hanled )
                {
                    NewBizUIS.ColumnsTreeDialog tf = new NewBizUIS.ColumnsTreeDialog();
                    tf.TypeFlag = "@COLUMNS";
                    tf.TypeFlagDesc = "字段";
                    BizCommon.SetWinFormPosition(tf, bizCommonButtonEditor2, false);
                    tf.ShowDialog();
                    if (tf.DialogResult == DialogResult.OK)
                    {
                        string tableName = (tf.ReturnNode.Parent.Tag as Selection).Value;
                        string colName = (tf.ReturnNode.Tag as Selection).Value;
                        bizCommonButtonEditor2.Text = tableName + "." + colName;
                    }
                    tf.Dispose();
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Fills the relation field from the wizard's TableAndColName result instead of from a
        /// column picker.
        /// </summary>
        private void bizCommonButtonEditor3_ButtonClicked(object sender, BizUI.TreeListEdit.BizCommonButtonEditor.ButtonArgs e)
        {
            try
            {
                if( !e.Hanled )
                {
                    WizardForm wizardForm = new WizardForm();
                    // Requires a dot after at least one character, so the table part cannot be
                    // empty. For "ORG.CODE", IndexOf returns 3 and TableNames becomes "ORG".
                    if (!string.IsNullOrEmpty(bizCommonButtonEditor1.Text) && bizCommonButtonEditor1.Text.IndexOf('.')>0)
                    {
                        wizardForm.TableNames =  bizCommonButtonEditor1.Text.Trim().Substring(0,bizCommonButtonEditor1.Text.IndexOf('.'));
                    }
                    // This assignment runs second, so when both editors hold a table, the
                    // reference column's table replaces the code column's table.
                    if (!string.IsNullOrEmpty(bizCommonButtonEditor4.Text) && bizCommonButtonEditor4.Text.IndexOf('.') > 0)
                    {
                        wizardForm.TableNames = bizCommonButtonEditor4.Text.Trim().Substring(0, bizCommonButtonEditor4.Text.IndexOf('.'));
                    }
                    wizardForm.TreeName = this.TreeName;
                    BizCommon.SetWinFormPosition(wizardForm, bizCommonButtonEditor3, false);
                    wizardForm.ShowDialog();
                    if (wizardForm.DialogResult == DialogResult.OK)
                    {
                        bizCommonButtonEditor3.Text = wizardForm.TableAndColName;
                    }
                    wizardForm.Dispose();
                }
            }
            catch(Exception)
            { }
        }

        /// <summary>
        /// Same picker flow as the code column, plus a check that runs while the dialog is still
        /// open.
        /// </summary>
        private void bizCommonButtonEditor4_ButtonClicked(object sender, BizUI.TreeListEdit.BizCommonButtonEditor.ButtonArgs e)
        {
            try
            {
                if (!e.Hanled)
                {
                    NewBizUIS.ColumnsTreeDialog tf = new NewBizUIS.ColumnsTreeDialog();
                    // The handler is attached before ShowDialog so the dialog can call it while
                    // the user tries to confirm.
                    tf.OKing +=new Cyroto.Interfaces.OK(tf_OKing);
                    tf.TypeFlag = "@COLUMNS";
                    tf.TypeFlagDesc = "字段";
                    BizCommon.SetWinFormPosition(tf, bizCommonButtonEditor4, false);
                    tf.ShowDialog();
                    if (tf.DialogResult == DialogResult.OK)
                    {
                        string tableName = (tf.ReturnNode.Parent.Tag as Selection).Value;
                        string colName = (tf.ReturnNode.Tag as Selection).Value;
                        bizCommonButtonEditor4.Text = tableName + "." + colName;
                    }
                    tf.Dispose();
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Receives the candidate node as args.sender and splits it into table and column the same
        /// way the pickers do. A column whose reference type is not ByCol is refused with a
        /// message.
        /// </summary>
        void tf_OKing(Cyroto.Interfaces.OkCancalArgs args)
        {
            TreeNode _node = args.sender as TreeNode;
            string tableName = (_node.Parent.Tag as Selection).Value;
            string colName = (_node.Tag as Selection).Value;
            if (BizCommon.GetRefType(tableName, colName) != BizCommon.RefType.ByCol)
            {
                args.Handled = true; //这样用户又不能选择确定按钮了
                MessageBox.Show("请选择正确的参照列");
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Fills the sort column, and restricts the picker to one table when the code or reference
        /// column already holds "table.column". If both do, the reference column's table wins
        /// because it is assigned last.
        /// </summary>
        private void txtOrderCol_ButtonClicked(object sender, BizUI.TreeListEdit.BizCommonButtonEditor.ButtonArgs e)
        {
            try
            {
                if (!e.Hanled)
                {
                    NewBizUIS.ColumnsTreeDialog tf = new NewBizUIS.ColumnsTreeDialog();
                    if (!string.IsNullOrEmpty(bizCommonButtonEditor1.Text) && bizCommonButtonEditor1.Text.IndexOf('.') > 0)
                    {
                        tf.SpecialTableNames = new string[] { bizCommonButtonEditor1.Text.Trim().Substring(0, bizCommonButtonEditor1.Text.IndexOf('.')) };
                    }
                    if (!string.IsNullOrEmpty(bizCommonButtonEditor4.Text) && bizCommonButtonEditor4.Text.IndexOf('.') > 0)
                    {
                        tf.SpecialTableNames = new string[] { bizCommonButtonEditor4.Text.Trim().Substring(0, bizCommonButtonEditor4.Text.IndexOf('.')) };
                    }
                    tf.TypeFlag = "@COLUMNS";
                    tf.TypeFlagDesc = "字段";
                    BizCommon.SetWinFormPosition(tf, txtOrderCol, false);
                    tf.ShowDialog();
                    if (tf.DialogResult == DialogResult.OK)
                    {
                        string tableName = (tf.ReturnNode.Parent.Tag as Selection).Value;
                        string colName = (tf.ReturnNode.Tag as Selection).Value;
                        txtOrderCol.Text = tableName + "." + colName;
                    }
                    tf.Dispose();
                }
            }
            catch (Exception)
            { }
        }

        private void txtSign_TextChanged(object sender, EventArgs e)
        {
            //先保存光标的位置，然后，调整次数值，最后重新赋值光标。
            int p = txtSign.SelectionStart;
            // Replacing Text moves the caret, so the position saved just before is needed to put
            // it back.
            txtSign.Text = txtSign.Text.ToUpper();
            txtSign.SelectionStart = p;
        }
        #endregion
    }
}
