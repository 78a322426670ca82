namespace Cyroto.Norm.UniversalNorm
{
	partial class RefrenceDialog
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
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonEdit_Ref = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
			this.refrenceControl1 = new Cyroto.Norm.UniversalNorm.RefrenceControl();
			((System.ComponentModel.ISupportInitialize)(this.buttonEdit_Ref.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.Location = new System.Drawing.Point(491, 394);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 4;
			this.button_OK.Text = "确定(&O)";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(572, 394);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 3;
			this.button_Cancel.Text = "取消(&C)";
			this.button_Cancel.UseVisualStyleBackColor = true;
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 12);
			this.label1.TabIndex = 5;
			this.label1.Text = "参照对象(&R):";
			// 
			// buttonEdit_Ref
			// 
			this.buttonEdit_Ref.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.buttonEdit_Ref.DisplayText = "";
			this.buttonEdit_Ref.EditValue = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject { DisplayText = "", EditValue = "" };
			this.buttonEdit_Ref.Location = new System.Drawing.Point(95, 4);
			this.buttonEdit_Ref.Name = "buttonEdit_Ref";
			this.buttonEdit_Ref.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
			this.buttonEdit_Ref.Size = new System.Drawing.Size(552, 20);
			this.buttonEdit_Ref.TabIndex = 6;
			this.buttonEdit_Ref.ToolTip = "选择参照对象";
			this.buttonEdit_Ref.Value = "";
			this.buttonEdit_Ref.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.buttonEdit_Ref_ButtonClick);
			// 
			// refrenceControl1
			// 
			this.refrenceControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.refrenceControl1.BackColor = System.Drawing.Color.White;
			this.refrenceControl1.CoreColName = "";
			this.refrenceControl1.FromAddedTable = null;
			this.refrenceControl1.FROMTABLENAME = "";
			this.refrenceControl1.Location = new System.Drawing.Point(12, 38);
			this.refrenceControl1.Name = "refrenceControl1";
			this.refrenceControl1.Size = new System.Drawing.Size(635, 336);
			this.refrenceControl1.TabIndex = 0;
			this.refrenceControl1.ToAddedTable = null;
			this.refrenceControl1.TOTABLENAME = "";
			// 
			// RefrenceDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(659, 429);
			this.Controls.Add(this.buttonEdit_Ref);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.refrenceControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "RefrenceDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "参照对话框";
			((System.ComponentModel.ISupportInitialize)(this.buttonEdit_Ref.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		public RefrenceControl refrenceControl1;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
		public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit buttonEdit_Ref;
		private System.Windows.Forms.Label label1;
	}
}
