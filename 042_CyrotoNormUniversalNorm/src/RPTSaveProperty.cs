/*
 * Adds two public radio buttons to a TreeDialog, add mode checked by default and replace mode, so
 * callers can read which one is selected.
 */
using System.Windows.Forms;
using Cyroto.Client.NewBizUIS;

namespace Cyroto.Norm.UniversalNorm
{
    public class RPTSaveProperty:TreeDialog
    {
        public System.Windows.Forms.RadioButton radioButton_Replace;
        public System.Windows.Forms.RadioButton radioButton_Add;

        public RPTSaveProperty()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.radioButton_Replace = new System.Windows.Forms.RadioButton();
            this.radioButton_Add = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // radioButton_Replace
            // 
            this.radioButton_Replace.AutoSize = true;
            this.radioButton_Replace.Location = new System.Drawing.Point(106, 268);
            this.radioButton_Replace.Name = "radioButton_Replace";
            this.radioButton_Replace.Size = new System.Drawing.Size(71, 16);
            this.radioButton_Replace.TabIndex = 25;
            this.radioButton_Replace.Text = "替换模式";
            this.radioButton_Replace.UseVisualStyleBackColor = true;
            // 
            // radioButton_Add
            // 
            this.radioButton_Add.AutoSize = true;
            this.radioButton_Add.Checked = true;
            this.radioButton_Add.Location = new System.Drawing.Point(14, 268);
            this.radioButton_Add.Name = "radioButton_Add";
            this.radioButton_Add.Size = new System.Drawing.Size(71, 16);
            this.radioButton_Add.TabIndex = 24;
            this.radioButton_Add.TabStop = true;
            this.radioButton_Add.Text = "新增模式";
            this.radioButton_Add.UseVisualStyleBackColor = true;
            // 
            // RPTSaveProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(461, 301);
            this.Controls.Add(this.radioButton_Replace);
            this.Controls.Add(this.radioButton_Add);
            this.Name = "RPTSaveProperty";
            this.Controls.SetChildIndex(this.radioButton_Add, 0);
            this.Controls.SetChildIndex(this.radioButton_Replace, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
