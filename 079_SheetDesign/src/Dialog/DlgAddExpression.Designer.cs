namespace SheetDesign.Dialog
{
    partial class DlgAddExpression
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.bet_Consult = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.bet_Consult.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // bet_Consult
            // 
            this.bet_Consult.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.bet_Consult.EditValue = valueObject1;
            this.bet_Consult.Location = new System.Drawing.Point(21, 23);
            this.bet_Consult.Name = "bet_Consult";
            this.bet_Consult.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Glyph, "字典", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, null),
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Glyph, "参照", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, null),
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Glyph, "参照筛选", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, null)});
            this.bet_Consult.Properties.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.bet_Consult_Properties_ButtonClick);
            this.bet_Consult.Size = new System.Drawing.Size(304, 22);
            this.bet_Consult.TabIndex = 18;
            this.bet_Consult.Value = "";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(139, 67);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 19;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(246, 67);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // DlgAddExpression
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(349, 107);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.bet_Consult);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAddExpression";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "参照设计器";
            ((System.ComponentModel.ISupportInitialize)(this.bet_Consult.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit bet_Consult;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
