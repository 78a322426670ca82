namespace Cyroto.Norm.UniversalNorm
{
    partial class ConditionGen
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
            SheetSet sheetSet1 = new SheetSet();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button_Append = new System.Windows.Forms.Button();
            this.button_Remove = new System.Windows.Forms.Button();
            this.cyrotoPanel1 = new CyrotoPanel();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(7, 5);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(420, 20);
            this.comboBox1.TabIndex = 0;
            // 
            // button_Append
            // 
            this.button_Append.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_Append.Location = new System.Drawing.Point(433, 3);
            this.button_Append.Name = "button_Append";
            this.button_Append.Size = new System.Drawing.Size(65, 23);
            this.button_Append.TabIndex = 1;
            this.button_Append.Text = "添加";
            this.button_Append.UseVisualStyleBackColor = true;
            this.button_Append.Click += new System.EventHandler(this.button_Append_Click);
            // 
            // button_Remove
            // 
            this.button_Remove.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_Remove.Location = new System.Drawing.Point(504, 3);
            this.button_Remove.Name = "button_Remove";
            this.button_Remove.Size = new System.Drawing.Size(65, 23);
            this.button_Remove.TabIndex = 2;
            this.button_Remove.Text = "移除";
            this.button_Remove.UseVisualStyleBackColor = true;
            this.button_Remove.Click += new System.EventHandler(this.button_Remove_Click);
            // 
            // cyrotoPanel1
            // 
            this.cyrotoPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.cyrotoPanel1.CrossFormulars = "";
            this.cyrotoPanel1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoPanel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cyrotoPanel1.FrontIndex = -1;
            this.cyrotoPanel1.Location = new System.Drawing.Point(7, 32);
            this.cyrotoPanel1.MarkSet = null;
            this.cyrotoPanel1.Name = "cyrotoPanel1";
            this.cyrotoPanel1.Size = new System.Drawing.Size(561, 378);
            this.cyrotoPanel1.TabIndex = 3;
            this.cyrotoPanel1.TableName = "";
            this.cyrotoPanel1.位置 = new System.Drawing.Point(7, 32);
            this.cyrotoPanel1.停靠方式 = System.Windows.Forms.DockStyle.None;
            sheetSet1.Sheets = new SheetSetTager[0];
            this.cyrotoPanel1.关联表单 = sheetSet1;
            this.cyrotoPanel1.大小 = new System.Drawing.Size(561, 378);
            this.cyrotoPanel1.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoPanel1.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoPanel1.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.cyrotoPanel1.描述 = "";
            this.cyrotoPanel1.背景颜色 = System.Drawing.SystemColors.Control;
            this.cyrotoPanel1.自适应方式 = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            // 
            // ConditionGen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cyrotoPanel1);
            this.Controls.Add(this.button_Remove);
            this.Controls.Add(this.button_Append);
            this.Controls.Add(this.comboBox1);
            this.Name = "ConditionGen";
            this.Size = new System.Drawing.Size(575, 418);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button_Append;
        private System.Windows.Forms.Button button_Remove;
        private CyrotoPanel cyrotoPanel1;
    }
}
