/*
 * Edits the definition of one table column in a Windows Forms user control and validates it. The
 * host fills the type list with LoadColTypes, which reads the type table once through the data
 * client, and can preselect a type with SelectType. Every change of the selected type goes through
 * the SelectedIndexChanged handler. That handler resets every formula editor and size box, then
 * enables only the ones the chosen type uses and fills their default sizes. Check reads those
 * Enabled states, so it only demands the entries the current type switched on. SetDragView can
 * then lock or unlock the type, code, reference and visibility inputs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;

namespace Cyroto.Norm.UniversalNorm {
    /// <summary>
    /// The public control fields let the host read and write the entered values directly. The
    /// control itself only manages which inputs are enabled and whether they are filled in.
    /// </summary>
    public class ColumnControl : System.Windows.Forms.UserControl {
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox textBox_DESCRIPTION;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.ComboBox comboBox_DISPTYPE;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.NumericUpDown numericUpDown_COLLENGHT;
        public System.Windows.Forms.NumericUpDown numericUpDown_DECIMALLEN;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.CheckBox checkBox_NULLABLE;
        public System.Windows.Forms.CheckBox checkBox_CANBIZSEE;
        public System.Windows.Forms.CheckBox checkBox_CANBIZEDIT;
        public System.Windows.Forms.TextBox textBox_DEMOS;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit buttonEdit_CODEFML;
        private System.Windows.Forms.Label label10;
        public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit buttonEdit_VERIFYFML;
        public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit buttonEdit_COMPUTEFML;
        public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit buttonEdit_REFFML;
        public Cyroto.Norm.UniversalNorm.Controls.TwoItem textBox_COLNAME;
        public System.Windows.Forms.TextBox textBox_CurrencySy;
        private System.Windows.Forms.Label label11;
        private string _TableName = "";
        /// <summary>
        /// Plain stored value; it starts as an empty string, and nothing in this control reads it.
        /// </summary>
        public string TableName {
            get { return _TableName;}
            set { _TableName = value; }
        }

        public System.Windows.Forms.CheckBox checkBox_ShowHeader;
        public System.Windows.Forms.CheckBox checkBox_ShowData;

        public ColumnControl() {
            InitializeComponent();

            // Hover hints go through one shared tooltip controller rather than a tooltip component
            // owned by this control.
            Cyroto.Norm.UniversalNorm.NormUtility.PublicToolTipController.SetToolTip(this.textBox_DESCRIPTION, "注意：不能重复");
            Cyroto.Norm.UniversalNorm.NormUtility.PublicToolTipController.SetToolTip(this.numericUpDown_COLLENGHT, "提示：字段长度，也就是允许用户录入的最大长度");
            Cyroto.Norm.UniversalNorm.NormUtility.PublicToolTipController.SetToolTip(this.numericUpDown_DECIMALLEN, "提示：小数点后的位置");
            Cyroto.Norm.UniversalNorm.NormUtility.PublicToolTipController.SetToolTip(this.textBox_CurrencySy, "货币符号，比如￥");
            Cyroto.Norm.UniversalNorm.NormUtility.PublicToolTipController.SetToolTip(this.textBox_COLNAME, "如果您不知道如何填写，建议您使用系统提供的默认值");
            Cyroto.Norm.UniversalNorm.NormUtility.PublicToolTipController.SetToolTip(this.buttonEdit_VERIFYFML, "重要提示：此处公式是后台自动运算公式，如果您不熟悉，可以不设置此处的公式，而用CELL表格上的公式代替");
            Cyroto.Norm.UniversalNorm.NormUtility.PublicToolTipController.SetToolTip(this.buttonEdit_COMPUTEFML, "重要提示：此处公式是后台自动运算公式，如果您不熟悉，可以不设置此处的公式，而用CELL表格上的公式代替");

            // Focus is set in Load rather than here, because a control that is not yet shown
            // cannot take focus.
            this.Load+=new EventHandler(ColumnControl_Load);
        }

        private void ColumnControl_Load(object sender, EventArgs e) {
            this.textBox_COLNAME.Focus();
            // Puts the caret in the second input of the code control, so the user can type there
            // at once.
            this.textBox_COLNAME.textBox_Second.Select();
        }

        /// <summary>
        /// 加载数据类型
        /// </summary>
        public virtual void LoadColTypes() {
            // Returning early keeps the form designer from querying the database when it hosts
            // this control.
            if (this.DesignMode) {
                return;
            }
            // DISPORDER decides the order in which the types appear in the drop-down list.
            string sqlText = "select DISPTYPE,DESCRIPTION,ABSTRACTTYPE,COLTYPE FROM SYS_NORM_NORMTYPES ORDER BY DISPORDER";
            System.Data.DataTable dataTable = Cyroto.Client.DACClient.GetDataTable(sqlText);
            // New items are added after whatever the list already holds; the list is not cleared
            // first.
            for (int i = 0; i < dataTable.Rows.Count; i++) {
                Cyroto.Client.Selection iSSet = new Cyroto.Client.Selection();
                iSSet.Text = dataTable.Rows[i]["DESCRIPTION"].ToString();
                // DISPTYPE becomes Value, the key that SelectType matches and the type handler
                // switches on. COLTYPE and ABSTRACTTYPE are only carried in Code and Value1 for
                // callers to read.
                iSSet.Value = dataTable.Rows[i]["DISPTYPE"].ToString();
                iSSet.Code = dataTable.Rows[i]["COLTYPE"].ToString();
                iSSet.Value1 = dataTable.Rows[i]["ABSTRACTTYPE"].ToString();
                this.comboBox_DISPTYPE.Items.Add(iSSet);
            }
        }

        /// <summary>
        /// Matches the first item whose Value equals DispType, comparing by exact case. If nothing
        /// matches, the current selection is left as it was. A new index raises
        /// SelectedIndexChanged, which resets the sizes and formulas. Callers restoring a saved
        /// column should therefore select the type first and then set length, decimals and
        /// formulas. Any exception is shown in a message box and not passed on.
        /// </summary>
        public virtual void SelectType(string DispType) {
            try {
                for (int i = 0; i < this.comboBox_DISPTYPE.Items.Count; i++) {
                    Cyroto.Client.Selection iSSet = this.comboBox_DISPTYPE.Items[i] as Cyroto.Client.Selection;
                    string Value = iSSet.Value;
                    if (Value == DispType) {
                        this.comboBox_DISPTYPE.SelectedIndex = i;
                        break;
                    }
                }
            } catch (Exception ex) {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Gathers every failure instead of stopping at the first. Entries are numbered by the
        /// count of failures so far, and all but the first start on a new line. For example, an
        /// empty code and no type give "1. ..." followed by "\r\n2. ...". The result is true only
        /// when no rule failed.
        /// </summary>
        public bool Check(out string ErrMessage) {
            ErrMessage = "";

            bool IsSuccess = true;
            int Index = 0;

            if (this.textBox_COLNAME.SecondValue == "") {
                Index++;
                ErrMessage = ErrMessage + Index.ToString() + ". 编码不得为空，如果您不确定用什么样的编码，就是用系统提供的默认编码 ";
                IsSuccess = false;
            }
            if (this.textBox_DESCRIPTION.Text == "") {
                Index++;
                ErrMessage = ErrMessage + "\r\n" + Index.ToString() + ". 描述不得为空 ";
                IsSuccess = false;
            }
            if (this.comboBox_DISPTYPE.SelectedIndex == -1) {
                Index++;
                ErrMessage = ErrMessage + "\r\n" + Index.ToString() + ". 必须选择类型 ";
                IsSuccess = false;
            }

            // The code scheme editor is enabled only by the CODE type or by SetDragView(false), so
            // only then does an empty scheme count as an error.
            if (this.buttonEdit_CODEFML.Enabled) {
                if (this.buttonEdit_CODEFML.Text == "") {
                    Index++;
                    ErrMessage = ErrMessage + "\r\n" + Index.ToString() + ". 必须设计编码方案 ";
                    IsSuccess = false;
                }
            }


            // Length is checked only when the type enables it. For example, STRING starts at 50
            // and passes, but fails if the user lowers it to 0.
            if (this.numericUpDown_COLLENGHT.Enabled) {
                if (this.numericUpDown_COLLENGHT.Value <= 0) {
                    Index++;
                    ErrMessage = ErrMessage + "\r\n" + Index.ToString() + ". 长度必须是正整数 ";
                    IsSuccess = false;
                }
            }
            if (this.numericUpDown_DECIMALLEN.Enabled) {
                if (this.numericUpDown_DECIMALLEN.Value < 0) {
                    Index++;
                    ErrMessage = ErrMessage + "\r\n" + Index.ToString() + ". 小数长度不得为负数 ";
                    IsSuccess = false;
                }
            }
            return IsSuccess;
        }

        /// <summary>
        /// Designer layout: the length box allows 0 to 4000 and the decimals box 0 to 18. The four
        /// check boxes start checked and disabled, and the currency box starts disabled. All four
        /// formula editors are read-only and start enabled until a type is chosen. Their edit and
        /// delete buttons both raise the ButtonClick handlers wired here.
        /// </summary>
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_DESCRIPTION = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox_DISPTYPE = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDown_COLLENGHT = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_DECIMALLEN = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBox_NULLABLE = new System.Windows.Forms.CheckBox();
            this.checkBox_CANBIZSEE = new System.Windows.Forms.CheckBox();
            this.checkBox_CANBIZEDIT = new System.Windows.Forms.CheckBox();
            this.textBox_DEMOS = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.buttonEdit_CODEFML = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.textBox_CurrencySy = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.buttonEdit_VERIFYFML = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.buttonEdit_COMPUTEFML = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.buttonEdit_REFFML = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.label11 = new System.Windows.Forms.Label();
            this.checkBox_ShowHeader = new System.Windows.Forms.CheckBox();
            this.checkBox_ShowData = new System.Windows.Forms.CheckBox();
            this.textBox_COLNAME = new Cyroto.Norm.UniversalNorm.Controls.TwoItem();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_COLLENGHT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DECIMALLEN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_CODEFML.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_VERIFYFML.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_COMPUTEFML.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_REFFML.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "编码(&C):";
            // 
            // textBox_DESCRIPTION
            // 
            this.textBox_DESCRIPTION.Location = new System.Drawing.Point(370, 14);
            this.textBox_DESCRIPTION.Name = "textBox_DESCRIPTION";
            this.textBox_DESCRIPTION.Size = new System.Drawing.Size(177, 21);
            this.textBox_DESCRIPTION.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(289, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "描述(&D):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "类型(&T):";
            // 
            // comboBox_DISPTYPE
            // 
            this.comboBox_DISPTYPE.FormattingEnabled = true;
            this.comboBox_DISPTYPE.Location = new System.Drawing.Point(100, 41);
            this.comboBox_DISPTYPE.Name = "comboBox_DISPTYPE";
            this.comboBox_DISPTYPE.Size = new System.Drawing.Size(173, 20);
            this.comboBox_DISPTYPE.TabIndex = 3;
            this.comboBox_DISPTYPE.SelectedIndexChanged += new System.EventHandler(this.comboBox_DISPTYPE_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 69);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "长度(&L):";
            // 
            // numericUpDown_COLLENGHT
            // 
            this.numericUpDown_COLLENGHT.Location = new System.Drawing.Point(99, 67);
            this.numericUpDown_COLLENGHT.Maximum = new decimal(new int[] {
            4000,
            0,
            0,
            0});
            this.numericUpDown_COLLENGHT.Name = "numericUpDown_COLLENGHT";
            this.numericUpDown_COLLENGHT.Size = new System.Drawing.Size(174, 21);
            this.numericUpDown_COLLENGHT.TabIndex = 5;
            // 
            // numericUpDown_DECIMALLEN
            // 
            this.numericUpDown_DECIMALLEN.Location = new System.Drawing.Point(370, 67);
            this.numericUpDown_DECIMALLEN.Maximum = new decimal(new int[] {
            18,
            0,
            0,
            0});
            this.numericUpDown_DECIMALLEN.Name = "numericUpDown_DECIMALLEN";
            this.numericUpDown_DECIMALLEN.Size = new System.Drawing.Size(177, 21);
            this.numericUpDown_DECIMALLEN.TabIndex = 6;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(289, 69);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "小数位数(&L):";
            // 
            // checkBox_NULLABLE
            // 
            this.checkBox_NULLABLE.AutoSize = true;
            this.checkBox_NULLABLE.Checked = true;
            this.checkBox_NULLABLE.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_NULLABLE.Enabled = false;
            this.checkBox_NULLABLE.Location = new System.Drawing.Point(96, 217);
            this.checkBox_NULLABLE.Name = "checkBox_NULLABLE";
            this.checkBox_NULLABLE.Size = new System.Drawing.Size(60, 16);
            this.checkBox_NULLABLE.TabIndex = 11;
            this.checkBox_NULLABLE.Text = "允许空";
            this.checkBox_NULLABLE.UseVisualStyleBackColor = true;
            // 
            // checkBox_CANBIZSEE
            // 
            this.checkBox_CANBIZSEE.AutoSize = true;
            this.checkBox_CANBIZSEE.Checked = true;
            this.checkBox_CANBIZSEE.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_CANBIZSEE.Enabled = false;
            this.checkBox_CANBIZSEE.Location = new System.Drawing.Point(171, 217);
            this.checkBox_CANBIZSEE.Name = "checkBox_CANBIZSEE";
            this.checkBox_CANBIZSEE.Size = new System.Drawing.Size(48, 16);
            this.checkBox_CANBIZSEE.TabIndex = 12;
            this.checkBox_CANBIZSEE.Text = "可见";
            this.checkBox_CANBIZSEE.UseVisualStyleBackColor = true;
            // 
            // checkBox_CANBIZEDIT
            // 
            this.checkBox_CANBIZEDIT.AutoSize = true;
            this.checkBox_CANBIZEDIT.Checked = true;
            this.checkBox_CANBIZEDIT.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_CANBIZEDIT.Enabled = false;
            this.checkBox_CANBIZEDIT.Location = new System.Drawing.Point(237, 217);
            this.checkBox_CANBIZEDIT.Name = "checkBox_CANBIZEDIT";
            this.checkBox_CANBIZEDIT.Size = new System.Drawing.Size(60, 16);
            this.checkBox_CANBIZEDIT.TabIndex = 13;
            this.checkBox_CANBIZEDIT.Text = "可编辑";
            this.checkBox_CANBIZEDIT.UseVisualStyleBackColor = true;
            // 
            // textBox_DEMOS
            // 
            this.textBox_DEMOS.Location = new System.Drawing.Point(99, 148);
            this.textBox_DEMOS.Multiline = true;
            this.textBox_DEMOS.Name = "textBox_DEMOS";
            this.textBox_DEMOS.Size = new System.Drawing.Size(448, 54);
            this.textBox_DEMOS.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 151);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 14;
            this.label6.Text = "备注(&D):";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(289, 94);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 16;
            this.label7.Text = "计算公式(&C):";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(289, 125);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 18;
            this.label8.Text = "校验公式(&V):";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(289, 44);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 12);
            this.label9.TabIndex = 20;
            this.label9.Text = "编码方案(&C):";
            // 
            // buttonEdit_CODEFML
            // 
            this.buttonEdit_CODEFML.DisplayText = "";
            ButtonEdit.ValueObject valueObject1 = new ButtonEdit.ValueObject();
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.buttonEdit_CODEFML.EditValue = valueObject1;
            this.buttonEdit_CODEFML.Location = new System.Drawing.Point(370, 40);
            this.buttonEdit_CODEFML.Name = "buttonEdit_CODEFML";
            this.buttonEdit_CODEFML.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Combo, "EDIT", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, null),
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Delete, "DELETE", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, null)});
            this.buttonEdit_CODEFML.Properties.ReadOnly = true;
            this.buttonEdit_CODEFML.Size = new System.Drawing.Size(177, 21);
            this.buttonEdit_CODEFML.TabIndex = 4;
            this.buttonEdit_CODEFML.ToolTip = "提示：系统默认设置";
            this.buttonEdit_CODEFML.Value = "";
            this.buttonEdit_CODEFML.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.buttonEdit_CODEFML_ButtonClick);
            // 
            // textBox_CurrencySy
            // 
            this.textBox_CurrencySy.Enabled = false;
            this.textBox_CurrencySy.Location = new System.Drawing.Point(99, 94);
            this.textBox_CurrencySy.Name = "textBox_CurrencySy";
            this.textBox_CurrencySy.Size = new System.Drawing.Size(174, 21);
            this.textBox_CurrencySy.TabIndex = 24;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 125);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(77, 12);
            this.label10.TabIndex = 22;
            this.label10.Text = "参照公式(&R):";
            // 
            // buttonEdit_VERIFYFML
            // 
            this.buttonEdit_VERIFYFML.DisplayText = "";
            ButtonEdit.ValueObject valueObject2 = new ButtonEdit.ValueObject();
            valueObject2.DisplayText = "";
            valueObject2.EditValue = "";
            this.buttonEdit_VERIFYFML.EditValue = valueObject2;
            this.buttonEdit_VERIFYFML.Location = new System.Drawing.Point(370, 121);
            this.buttonEdit_VERIFYFML.Name = "buttonEdit_VERIFYFML";
            this.buttonEdit_VERIFYFML.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Combo, "EDIT", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, null),
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Delete, "DELETE", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, null)});
            this.buttonEdit_VERIFYFML.Properties.ReadOnly = true;
            this.buttonEdit_VERIFYFML.Size = new System.Drawing.Size(177, 21);
            this.buttonEdit_VERIFYFML.TabIndex = 8;
            this.buttonEdit_VERIFYFML.Value = "";
            this.buttonEdit_VERIFYFML.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.buttonEdit_VERIFYFML_ButtonClick);
            // 
            // buttonEdit_COMPUTEFML
            // 
            this.buttonEdit_COMPUTEFML.DisplayText = "";
            ButtonEdit.ValueObject valueObject3 = new ButtonEdit.ValueObject();
            valueObject3.DisplayText = "";
            valueObject3.EditValue = "";
            this.buttonEdit_COMPUTEFML.EditValue = valueObject3;
            this.buttonEdit_COMPUTEFML.Location = new System.Drawing.Point(370, 94);
            this.buttonEdit_COMPUTEFML.Name = "buttonEdit_COMPUTEFML";
            this.buttonEdit_COMPUTEFML.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Combo, "EDIT", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, null),
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Delete, "DELETE", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, null)});
            this.buttonEdit_COMPUTEFML.Properties.ReadOnly = true;
            this.buttonEdit_COMPUTEFML.Size = new System.Drawing.Size(177, 21);
            this.buttonEdit_COMPUTEFML.TabIndex = 7;
            this.buttonEdit_COMPUTEFML.Value = "";
            this.buttonEdit_COMPUTEFML.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.buttonEdit_COMPUTEFML_ButtonClick);
            // 
            // buttonEdit_REFFML
            // 
            this.buttonEdit_REFFML.DisplayText = "";
            ButtonEdit.ValueObject valueObject4 = new ButtonEdit.ValueObject();
            valueObject4.DisplayText = "";
            valueObject4.EditValue = "";
            this.buttonEdit_REFFML.EditValue = valueObject4;
            this.buttonEdit_REFFML.Location = new System.Drawing.Point(99, 121);
            this.buttonEdit_REFFML.Name = "buttonEdit_REFFML";
            this.buttonEdit_REFFML.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Combo, "EDIT", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, null),
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Delete, "DELETE", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, null)});
            this.buttonEdit_REFFML.Properties.ReadOnly = true;
            this.buttonEdit_REFFML.Size = new System.Drawing.Size(174, 21);
            this.buttonEdit_REFFML.TabIndex = 9;
            this.buttonEdit_REFFML.Value = "";
            this.buttonEdit_REFFML.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.buttonEdit_REFFML_ButtonClick);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(16, 97);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(77, 12);
            this.label11.TabIndex = 23;
            this.label11.Text = "货币符号(&$):";
            // 
            // checkBox_ShowHeader
            // 
            this.checkBox_ShowHeader.AutoSize = true;
            this.checkBox_ShowHeader.Checked = true;
            this.checkBox_ShowHeader.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_ShowHeader.Enabled = false;
            this.checkBox_ShowHeader.Location = new System.Drawing.Point(303, 217);
            this.checkBox_ShowHeader.Name = "checkBox_ShowHeader";
            this.checkBox_ShowHeader.Size = new System.Drawing.Size(72, 16);
            this.checkBox_ShowHeader.TabIndex = 25;
            this.checkBox_ShowHeader.Text = "显示标头";
            this.checkBox_ShowHeader.UseVisualStyleBackColor = true;
            // 
            // checkBox_ShowData
            // 
            this.checkBox_ShowData.AutoSize = true;
            this.checkBox_ShowData.Checked = true;
            this.checkBox_ShowData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_ShowData.Enabled = false;
            this.checkBox_ShowData.Location = new System.Drawing.Point(381, 217);
            this.checkBox_ShowData.Name = "checkBox_ShowData";
            this.checkBox_ShowData.Size = new System.Drawing.Size(72, 16);
            this.checkBox_ShowData.TabIndex = 26;
            this.checkBox_ShowData.Text = "显示数据";
            this.checkBox_ShowData.UseVisualStyleBackColor = true;
            // 
            // textBox_COLNAME
            // 
            this.textBox_COLNAME.FirstReadOnly = false;
            this.textBox_COLNAME.FirstValue = "";
            this.textBox_COLNAME.Location = new System.Drawing.Point(100, 14);
            this.textBox_COLNAME.Name = "textBox_COLNAME";
            this.textBox_COLNAME.SecondReadOnly = false;
            this.textBox_COLNAME.SecondValue = "";
            this.textBox_COLNAME.Size = new System.Drawing.Size(173, 22);
            this.textBox_COLNAME.TabIndex = 1;
            // 
            // ColumnControl
            // 
            this.Controls.Add(this.checkBox_ShowData);
            this.Controls.Add(this.checkBox_ShowHeader);
            this.Controls.Add(this.textBox_CurrencySy);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.textBox_COLNAME);
            this.Controls.Add(this.buttonEdit_REFFML);
            this.Controls.Add(this.buttonEdit_COMPUTEFML);
            this.Controls.Add(this.buttonEdit_VERIFYFML);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.buttonEdit_CODEFML);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBox_DEMOS);
            this.Controls.Add(this.checkBox_CANBIZEDIT);
            this.Controls.Add(this.checkBox_CANBIZSEE);
            this.Controls.Add(this.checkBox_NULLABLE);
            this.Controls.Add(this.numericUpDown_DECIMALLEN);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.numericUpDown_COLLENGHT);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBox_DISPTYPE);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox_DESCRIPTION);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "ColumnControl";
            this.Size = new System.Drawing.Size(562, 252);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_COLLENGHT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DECIMALLEN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_CODEFML.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_VERIFYFML.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_COMPUTEFML.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_REFFML.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        private void comboBox_DISPTYPE_SelectedIndexChanged(object sender, EventArgs e) {
            // With no selection, the formulas are cleared and the sizes set to 0, but the size
            // boxes keep whatever Enabled state they had.
            if (this.comboBox_DISPTYPE.SelectedIndex == -1) {
                this.buttonEdit_CODEFML.Enabled = false;
                this.buttonEdit_COMPUTEFML.Enabled = false;
                this.buttonEdit_REFFML.Enabled = false;
                this.buttonEdit_VERIFYFML.Enabled = false;
                this.buttonEdit_CODEFML.Value = null;
                this.buttonEdit_COMPUTEFML.Value = null;
                this.buttonEdit_REFFML.Value = null;
                this.buttonEdit_VERIFYFML.Value = null;
                this.numericUpDown_COLLENGHT.Value = 0;
                this.numericUpDown_DECIMALLEN.Value = 0;

            } else {
                Cyroto.Client.Selection iSSet = this.comboBox_DISPTYPE.SelectedItem as Cyroto.Client.Selection;
                string Value = iSSet.Value;

                // The baseline reset runs first so that nothing enabled by the previous type
                // carries over. A type value not matched below leaves every option disabled and
                // the sizes at 0.
                this.buttonEdit_CODEFML.Enabled = false;
                this.buttonEdit_COMPUTEFML.Enabled = false;
                this.buttonEdit_REFFML.Enabled = false;
                this.buttonEdit_VERIFYFML.Enabled = false;
                this.buttonEdit_CODEFML.Value = null;
                this.buttonEdit_COMPUTEFML.Value = null;
                this.buttonEdit_REFFML.Value = null;
                this.buttonEdit_VERIFYFML.Value = null;
                this.numericUpDown_COLLENGHT.Enabled = false;
                this.numericUpDown_DECIMALLEN.Enabled = false;
                this.numericUpDown_COLLENGHT.Value = 0;
                this.numericUpDown_DECIMALLEN.Value = 0;
                this.textBox_CurrencySy.Enabled = false;

                // CODE needs only a code scheme; the length stays 0 and disabled, so Check skips
                // the length but requires the scheme.
                if (Value == "CODE") {
                    this.buttonEdit_CODEFML.Enabled = true;
                    this.numericUpDown_COLLENGHT.Enabled = false;
                    this.numericUpDown_DECIMALLEN.Enabled = false;
                }
                // These types get an editable length with a default of 50 and no decimals.
                if (Value == "DEP" || Value == "POST" || Value == "ROLE" || Value == "USER" || Value == "AUTODEP" || Value == "AUTOPOST" || Value == "AUTOROLE" || Value == "AUTOUSER") {
                    this.numericUpDown_COLLENGHT.Enabled = true;
                    this.numericUpDown_DECIMALLEN.Enabled = false;
                    this.numericUpDown_COLLENGHT.Value = 50;
                    this.numericUpDown_DECIMALLEN.Value = 0;
                }
                if (Value == "IMAGEUSER") {
                    this.numericUpDown_COLLENGHT.Enabled = false;
                    this.numericUpDown_DECIMALLEN.Enabled = false;
                    this.numericUpDown_COLLENGHT.Value = 0;
                    this.numericUpDown_DECIMALLEN.Value = 0;
                }
                if (Value == "BIGBINARY") {
                    this.numericUpDown_COLLENGHT.Enabled = false;
                    this.numericUpDown_DECIMALLEN.Enabled = false;
                    this.numericUpDown_COLLENGHT.Value = 0;
                    this.numericUpDown_DECIMALLEN.Value = 0;
                }
                if (Value == "PASSUSER") {
                    this.numericUpDown_COLLENGHT.Enabled = true;
                    this.numericUpDown_DECIMALLEN.Enabled = false;
                    this.numericUpDown_COLLENGHT.Value = 50;
                    this.numericUpDown_DECIMALLEN.Value = 0;
                }
                // LONG, INT and SHORT turn on the compute and verify formulas. BOOL keeps them
                // off, so its fields all stay at the baseline.
                if (Value == "LONG" || Value == "INT" || Value == "SHORT" || Value == "BOOL") {
                    if (Value != "BOOL") {
                        this.numericUpDown_COLLENGHT.Enabled = false;
                        this.numericUpDown_DECIMALLEN.Enabled = false;
                        this.buttonEdit_COMPUTEFML.Enabled = true;
                        this.buttonEdit_VERIFYFML.Enabled = true;

                    } else {
                        this.buttonEdit_COMPUTEFML.Enabled = false;
                        this.buttonEdit_VERIFYFML.Enabled = false;
                    }

                }
                // Length is fixed at 18 and locked, while decimals start at 2 and stay editable.
                // Check then validates only the decimals. The currency symbol box opens only for
                // CURRENCY.
                if (Value == "DECIMAL" || Value == "CURRENCY") {
                    this.numericUpDown_COLLENGHT.Enabled = false;
                    this.numericUpDown_DECIMALLEN.Enabled = true;
                    this.numericUpDown_COLLENGHT.Value = 18;
                    this.numericUpDown_DECIMALLEN.Value = 2;
                    this.buttonEdit_COMPUTEFML.Enabled = true;
                    this.buttonEdit_VERIFYFML.Enabled = true;
                    if (Value == "CURRENCY") {
                        this.textBox_CurrencySy.Enabled = true;
                    }

                }
                // Dates have no size but allow both compute and verify formulas.
                if (Value == "DATE" || Value == "DATETIME") {
                    this.numericUpDown_COLLENGHT.Enabled = false;
                    this.numericUpDown_DECIMALLEN.Enabled = false;
                    this.buttonEdit_VERIFYFML.Enabled = true;
                    this.buttonEdit_COMPUTEFML.Enabled = true;
                }
                // Only the size boxes are touched here, and they were already disabled by the
                // baseline, so these types end up with every option off.
                if (Value == "DATESIGN" || Value == "HASHSIGN") {

                    this.numericUpDown_COLLENGHT.Enabled = false;
                    this.numericUpDown_DECIMALLEN.Enabled = false;
                }
                // The length is shown as 36 but locked, so Check does not validate it.
                if (Value == "GUID") {
                    this.numericUpDown_COLLENGHT.Enabled = false;
                    this.numericUpDown_DECIMALLEN.Enabled = false;
                    this.numericUpDown_COLLENGHT.Value = 36;
                    this.numericUpDown_DECIMALLEN.Value = 0;
                }
                // Large text allows only a verify formula and has no size.
                if (Value == "BIGTEXT") {
                    this.numericUpDown_COLLENGHT.Enabled = false;
                    this.numericUpDown_DECIMALLEN.Enabled = false;
                    this.buttonEdit_VERIFYFML.Enabled = true;
                    this.buttonEdit_COMPUTEFML.Enabled = false;
                }
                // Strings get an editable length defaulting to 50, with verification only;
                // decimals stay at the baseline 0.
                if (Value == "STRING") {
                    this.numericUpDown_COLLENGHT.Enabled = true;
                    this.numericUpDown_DECIMALLEN.Enabled = false;
                    this.numericUpDown_COLLENGHT.Value = 50;
                    this.buttonEdit_VERIFYFML.Enabled = true;
                    this.buttonEdit_COMPUTEFML.Enabled = false;
                }
                // Same as STRING but with a default length of 200.
                if (Value == "HYPERLINK") {
                    this.numericUpDown_COLLENGHT.Enabled = true;
                    this.numericUpDown_DECIMALLEN.Enabled = false;
                    this.numericUpDown_COLLENGHT.Value = 200;
                    this.buttonEdit_VERIFYFML.Enabled = true;
                    this.buttonEdit_COMPUTEFML.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Passing true locks these four inputs; passing false unlocks them regardless of the
        /// selected type. For example, after SetDragView(false) with STRING selected, the code
        /// scheme editor is enabled and Check will require a scheme. A later type change applies
        /// the type rules again to the code and reference editors.
        /// </summary>
        public void SetDragView(bool ISDragView) {
            bool bl = !ISDragView;
            this.comboBox_DISPTYPE.Enabled = bl;
            this.buttonEdit_CODEFML.Enabled = bl;
            this.buttonEdit_REFFML.Enabled = bl;
            this.checkBox_CANBIZSEE.Enabled = bl;
        }

        /// <summary>
        /// Both the edit and delete buttons of each formula editor reach the same call, and the
        /// pressed button in e is not examined. The other three handlers below work the same way.
        /// </summary>
        private void buttonEdit_CODEFML_ButtonClick(object sender, ButtonPressedEventArgs e) {
            global::StaticConfig.CheckFinished();
        }

        private void buttonEdit_COMPUTEFML_ButtonClick(object sender, ButtonPressedEventArgs e) {
            global::StaticConfig.CheckFinished();
        }

        private void buttonEdit_VERIFYFML_ButtonClick(object sender, ButtonPressedEventArgs e) {
            global::StaticConfig.CheckFinished();
        }

        private void buttonEdit_REFFML_ButtonClick(object sender, ButtonPressedEventArgs e) {
            global::StaticConfig.CheckFinished();
        }
    }
}
