namespace Cyroto.Norm.UniversalNorm
{
    partial class AllREFSetDialog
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.bet_Consult = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bet_Consult.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(233, 106);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 6;
            this.button_OK.Text = "确定(&O)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(314, 106);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 5;
            this.button_Cancel.Text = "取消(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(379, 83);
            this.panel1.TabIndex = 7;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.bet_Consult);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(379, 83);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            // 
            // bet_Consult
            // 
            this.bet_Consult.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.bet_Consult.EditValue = valueObject1;
            this.bet_Consult.Location = new System.Drawing.Point(9, 20);
            this.bet_Consult.Name = "bet_Consult";
            this.bet_Consult.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Glyph, "全局变量参照", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, ((System.Drawing.Image)(null)), new IS.VELVETO.WinUI.DataExpress.Common.KeyShortcut((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F11)), new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("EditorButtonStyle", ((string)(null)), new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((IS.VELVETO.WinUI.DataExpress.Common.StyleOptions)((((((((((IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.StyleEnabled | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseBackColor) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawEndEllipsis) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawFocusRect) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseFont) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseForeColor) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseHorzAlignment) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseImage) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseWordWrap) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseVertAlignment))), true, false, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Default, IS.VELVETO.WinUI.DataExpress.Common.VertAlignment.Center, ((System.Drawing.Image)(null)), System.Drawing.SystemColors.Control, System.Drawing.SystemColors.ControlText), "设置全局变量参照(快捷键:Shift+F11)"),
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Glyph, "字典参照", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, ((System.Drawing.Image)(null)), new IS.VELVETO.WinUI.DataExpress.Common.KeyShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F10)), new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("EditorButtonStyle", ((string)(null)), new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((IS.VELVETO.WinUI.DataExpress.Common.StyleOptions)((((((((((IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.StyleEnabled | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseBackColor) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawEndEllipsis) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawFocusRect) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseFont) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseForeColor) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseHorzAlignment) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseImage) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseWordWrap) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseVertAlignment))), true, false, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Default, IS.VELVETO.WinUI.DataExpress.Common.VertAlignment.Center, ((System.Drawing.Image)(null)), System.Drawing.SystemColors.Control, System.Drawing.SystemColors.ControlText), "设置业务字典参照"),
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Glyph, " 表单参照", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, ((System.Drawing.Image)(null)), new IS.VELVETO.WinUI.DataExpress.Common.KeyShortcut((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F12)), new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("EditorButtonStyle", ((string)(null)), new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((IS.VELVETO.WinUI.DataExpress.Common.StyleOptions)((((((((((IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.StyleEnabled | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseBackColor) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawEndEllipsis) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawFocusRect) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseFont) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseForeColor) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseHorzAlignment) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseImage) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseWordWrap) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseVertAlignment))), true, false, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Default, IS.VELVETO.WinUI.DataExpress.Common.VertAlignment.Center, ((System.Drawing.Image)(null)), System.Drawing.SystemColors.Control, System.Drawing.SystemColors.ControlText), "设置表单之间的联动参照")});
            this.bet_Consult.Size = new System.Drawing.Size(364, 22);
            this.bet_Consult.TabIndex = 0;
            this.bet_Consult.Value = "";
            this.bet_Consult.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.bet_Consult_ButtonClick);
            // 
            // AllREFSetDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 141);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AllREFSetDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "参照设置对话框";
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bet_Consult.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit bet_Consult;
    }
}
