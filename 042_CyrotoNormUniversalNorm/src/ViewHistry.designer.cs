namespace Cyroto.Norm.UniversalNorm {
    using System;
    
    
    public partial class ViewHistry {
        
        private System.ComponentModel.IContainer components = null;
        
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label_Num;
        private System.Windows.Forms.ListView listView_List;
        private System.Windows.Forms.ColumnHeader columnHeader_Data;
        private System.Windows.Forms.ColumnHeader columnHeader_User;
        private System.Windows.Forms.ColumnHeader columnHeader_Action;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.label_Num = new System.Windows.Forms.Label();
            this.listView_List = new System.Windows.Forms.ListView();
            this.columnHeader_Data = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_User = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Action = new System.Windows.Forms.ColumnHeader();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "历史数量：";
            // 
            // label_Num
            // 
            this.label_Num.AutoSize = true;
            this.label_Num.Location = new System.Drawing.Point(83, 9);
            this.label_Num.Name = "label_Num";
            this.label_Num.Size = new System.Drawing.Size(0, 12);
            this.label_Num.TabIndex = 1;
            // 
            // listView_List
            // 
            this.listView_List.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Data,
            this.columnHeader_User,
            this.columnHeader_Action});
            this.listView_List.FullRowSelect = true;
            this.listView_List.HideSelection = false;
            this.listView_List.Location = new System.Drawing.Point(14, 33);
            this.listView_List.Name = "listView_List";
            this.listView_List.Size = new System.Drawing.Size(604, 262);
            this.listView_List.TabIndex = 2;
            this.listView_List.UseCompatibleStateImageBehavior = false;
            this.listView_List.View = System.Windows.Forms.View.Details;
            this.listView_List.DoubleClick += new System.EventHandler(this.listView_List_DoubleClick);
            // 
            // columnHeader_Data
            // 
            this.columnHeader_Data.Text = "时间";
            this.columnHeader_Data.Width = 135;
            // 
            // columnHeader_User
            // 
            this.columnHeader_User.Text = "用户";
            this.columnHeader_User.Width = 147;
            // 
            // columnHeader_Action
            // 
            this.columnHeader_Action.Text = "动作";
            this.columnHeader_Action.Width = 298;
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(462, 311);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 8;
            this.button_OK.Text = "查看(&V)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(543, 311);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 7;
            this.button_Cancel.Text = "关闭(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // ViewHistry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(630, 346);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.listView_List);
            this.Controls.Add(this.label_Num);
            this.Controls.Add(this.label1);
            this.Name = "ViewHistry";
            this.Text = "历史记录";
            this.Load += new System.EventHandler(this.ViewHistry_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
