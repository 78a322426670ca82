/*
 * Adjusts the inherited filter dialog: it repositions controls, adds a hint label, hides
 * groupBox2, and makes OK and Cancel set the dialog result.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client.BizUIS;
namespace Cyroto.Norm.UniversalNorm
{
	public class NewFilterForm : FilterForm
    {
        private System.Windows.Forms.Label label1;

		public NewFilterForm()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            this.button_Cancel.Visible = true;
            
            // InitializeComponent sets TopMost to true, so clearing it here must come afterwards
            // for the form to end up not topmost.
            this.TopMost = false;
		}

        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.panel_TopContainer.SuspendLayout();
            this.panel_TableColumns.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Container
            // 
            this.panel_Container.Size = new System.Drawing.Size(569, 201);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            // 
            // checkBox_Default
            // 
            this.checkBox_Default.Location = new System.Drawing.Point(246, 20);
            // 
            // button_Save
            // 
            this.button_Save.Location = new System.Drawing.Point(158, 16);
            this.button_Save.Size = new System.Drawing.Size(37, 20);
            // 
            // button_Delete
            // 
            this.button_Delete.Location = new System.Drawing.Point(203, 16);
            this.button_Delete.Size = new System.Drawing.Size(37, 20);
            // 
            // panel_TopContainer
            // 
            this.panel_TopContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top |
                        System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_TopContainer.Size = new System.Drawing.Size(569, 227);
            // 
            // panel_TableColumns
            // 
            this.panel_TableColumns.Size = new System.Drawing.Size(569, 26);
            // 
            // button_Add
            // 
            this.button_Add.Location = new System.Drawing.Point(549, 3);
            // 
            // comboBox_Columns
            // 
            this.comboBox_Columns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_Columns.Size = new System.Drawing.Size(543, 20);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(4, 235);
            this.groupBox1.Size = new System.Drawing.Size(569, 44);
            this.groupBox1.Text = "已保存条件元";
            this.groupBox1.Controls.SetChildIndex(this.label1, 0);
            this.groupBox1.Controls.SetChildIndex(this.checkBox_Default, 0);
            this.groupBox1.Controls.SetChildIndex(this.button_Load, 0);
            this.groupBox1.Controls.SetChildIndex(this.button_Delete, 0);
            this.groupBox1.Controls.SetChildIndex(this.button_Save, 0);
            this.groupBox1.Controls.SetChildIndex(this.comboBox_Conditions, 0);
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(10, 317);
            this.groupBox2.Size = new System.Drawing.Size(10, 11);
            this.groupBox2.Visible = false;
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(417, 285);
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.Text = "确定(&O)";
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(498, 285);
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.Text = "取消(&C)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(300, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(185, 12);
            this.label1.TabIndex = 14;
            this.label1.Text = "可以把条件保存起来，供日后使用";
            // 
            // NewFilterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(585, 317);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Name = "NewFilterForm";
            this.TopMost = true;
            this.panel_TopContainer.ResumeLayout(false);
            this.panel_TableColumns.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        protected override void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void button_OK_Click(object sender, EventArgs e)
        {
            // The base handler runs first; setting DialogResult afterwards closes the form when it
            // was shown modally.
            base.button_OK_Click(sender, e);
            this.DialogResult = DialogResult.OK;
            
        }
	}

    
}
