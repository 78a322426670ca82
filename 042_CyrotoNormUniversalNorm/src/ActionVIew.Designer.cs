namespace Cyroto.Norm.UniversalNorm
{
    partial class ActionVIew
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.buttonEdit_Ref = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton_Action = new System.Windows.Forms.RadioButton();
            this.radioButton_Relation = new System.Windows.Forms.RadioButton();
            this.FlowControl = new Cyroto.Client.TableRelation.TableFlow();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_Ref.Properties)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(465, 389);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 13;
            this.button_OK.Text = "确定(&O)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(546, 389);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 12;
            this.button_Cancel.Text = "取消(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // buttonEdit_Ref
            // 
            this.buttonEdit_Ref.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEdit_Ref.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.buttonEdit_Ref.EditValue = valueObject1;
            this.buttonEdit_Ref.Location = new System.Drawing.Point(95, 12);
            this.buttonEdit_Ref.Name = "buttonEdit_Ref";
            this.buttonEdit_Ref.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.buttonEdit_Ref.Size = new System.Drawing.Size(337, 21);
            this.buttonEdit_Ref.TabIndex = 14;
            this.buttonEdit_Ref.ToolTip = "选择参照对象";
            this.buttonEdit_Ref.Value = "";
            this.buttonEdit_Ref.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.buttonEdit_Ref_ButtonClick);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 15;
            this.label1.Text = "目标表单(&T):";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.FlowControl);
            this.groupBox1.Location = new System.Drawing.Point(14, 39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(598, 327);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "动作视图";
            // 
            // radioButton_Action
            // 
            this.radioButton_Action.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButton_Action.AutoSize = true;
            this.radioButton_Action.Checked = true;
            this.radioButton_Action.Location = new System.Drawing.Point(449, 14);
            this.radioButton_Action.Name = "radioButton_Action";
            this.radioButton_Action.Size = new System.Drawing.Size(71, 16);
            this.radioButton_Action.TabIndex = 17;
            this.radioButton_Action.TabStop = true;
            this.radioButton_Action.Text = "设置操作";
            this.radioButton_Action.UseVisualStyleBackColor = true;
            // 
            // radioButton_Relation
            // 
            this.radioButton_Relation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButton_Relation.AutoSize = true;
            this.radioButton_Relation.Location = new System.Drawing.Point(538, 14);
            this.radioButton_Relation.Name = "radioButton_Relation";
            this.radioButton_Relation.Size = new System.Drawing.Size(71, 16);
            this.radioButton_Relation.TabIndex = 18;
            this.radioButton_Relation.Text = "设置关系";
            this.radioButton_Relation.UseVisualStyleBackColor = true;
            // 
            // FlowControl
            // 
            this.FlowControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlowControl.FieldHeight = 24;
            this.FlowControl.Location = new System.Drawing.Point(3, 17);
            this.FlowControl.Name = "FlowControl";
            this.FlowControl.Size = new System.Drawing.Size(592, 307);
            this.FlowControl.TabIndex = 1;
            // 
            // ActionVIew
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(624, 424);
            this.Controls.Add(this.radioButton_Relation);
            this.Controls.Add(this.radioButton_Action);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonEdit_Ref);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Name = "ActionVIew";
            this.Text = "动作设计视图";
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_Ref.Properties)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit buttonEdit_Ref;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        public Cyroto.Client.TableRelation.TableFlow FlowControl;
        private System.Windows.Forms.RadioButton radioButton_Action;
        private System.Windows.Forms.RadioButton radioButton_Relation;
    }
}
