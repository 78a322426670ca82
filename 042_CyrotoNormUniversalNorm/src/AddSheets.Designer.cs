namespace Cyroto.Norm.UniversalNorm
{
    partial class AddSheets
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSheets));
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.treeView_Sheets = new System.Windows.Forms.TreeView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.listView_Sheets = new System.Windows.Forms.ListView();
            this.DESCRIPTION = new System.Windows.Forms.ColumnHeader();
            this.ID = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.button_GoUpper = new System.Windows.Forms.Button();
            this.button_GoDown = new System.Windows.Forms.Button();
            this.button_Select = new System.Windows.Forms.Button();
            this.button_Remove = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(437, 291);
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
            this.button_Cancel.Location = new System.Drawing.Point(518, 291);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 5;
            this.button_Cancel.Text = "取消(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.treeView_Sheets);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(240, 266);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "备选表单";
            // 
            // treeView_Sheets
            // 
            this.treeView_Sheets.CheckBoxes = true;
            this.treeView_Sheets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_Sheets.HideSelection = false;
            this.treeView_Sheets.Location = new System.Drawing.Point(3, 17);
            this.treeView_Sheets.Name = "treeView_Sheets";
            this.treeView_Sheets.Size = new System.Drawing.Size(234, 246);
            this.treeView_Sheets.TabIndex = 0;
            this.treeView_Sheets.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_Sheets_AfterCheck);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.listView_Sheets);
            this.groupBox2.Location = new System.Drawing.Point(323, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(240, 266);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "已选表单";
            // 
            // listView_Sheets
            // 
            this.listView_Sheets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.DESCRIPTION,
            this.ID});
            this.listView_Sheets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_Sheets.FullRowSelect = true;
            this.listView_Sheets.HideSelection = false;
            this.listView_Sheets.Location = new System.Drawing.Point(3, 17);
            this.listView_Sheets.Name = "listView_Sheets";
            this.listView_Sheets.Size = new System.Drawing.Size(234, 246);
            this.listView_Sheets.SmallImageList = this.imageList1;
            this.listView_Sheets.TabIndex = 0;
            this.listView_Sheets.UseCompatibleStateImageBehavior = false;
            this.listView_Sheets.View = System.Windows.Forms.View.Details;
            // 
            // DESCRIPTION
            // 
            this.DESCRIPTION.Text = "表单";
            this.DESCRIPTION.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.DESCRIPTION.Width = 220;
            // 
            // ID
            // 
            this.ID.Text = "ID";
            this.ID.Width = 0;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Table.jpg");
            // 
            // button_GoUpper
            // 
            this.button_GoUpper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_GoUpper.Location = new System.Drawing.Point(569, 59);
            this.button_GoUpper.Name = "button_GoUpper";
            this.button_GoUpper.Size = new System.Drawing.Size(24, 64);
            this.button_GoUpper.TabIndex = 9;
            this.button_GoUpper.Text = "△ 向上";
            this.button_GoUpper.UseVisualStyleBackColor = true;
            this.button_GoUpper.Click += new System.EventHandler(this.button_GoUpper_Click);
            // 
            // button_GoDown
            // 
            this.button_GoDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_GoDown.Location = new System.Drawing.Point(569, 129);
            this.button_GoDown.Name = "button_GoDown";
            this.button_GoDown.Size = new System.Drawing.Size(24, 64);
            this.button_GoDown.TabIndex = 10;
            this.button_GoDown.Text = "向下 ▽";
            this.button_GoDown.UseVisualStyleBackColor = true;
            this.button_GoDown.Click += new System.EventHandler(this.button_GoDown_Click);
            // 
            // button_Select
            // 
            this.button_Select.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Select.Location = new System.Drawing.Point(258, 100);
            this.button_Select.Name = "button_Select";
            this.button_Select.Size = new System.Drawing.Size(59, 23);
            this.button_Select.TabIndex = 11;
            this.button_Select.Text = "选择 ->";
            this.button_Select.UseVisualStyleBackColor = true;
            this.button_Select.Click += new System.EventHandler(this.button_Select_Click);
            // 
            // button_Remove
            // 
            this.button_Remove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Remove.Location = new System.Drawing.Point(258, 129);
            this.button_Remove.Name = "button_Remove";
            this.button_Remove.Size = new System.Drawing.Size(59, 23);
            this.button_Remove.TabIndex = 12;
            this.button_Remove.Text = "<- 移除";
            this.button_Remove.UseVisualStyleBackColor = true;
            this.button_Remove.Click += new System.EventHandler(this.button_Remove_Click);
            // 
            // AddSheets
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(603, 326);
            this.Controls.Add(this.button_Remove);
            this.Controls.Add(this.button_Select);
            this.Controls.Add(this.button_GoDown);
            this.Controls.Add(this.button_GoUpper);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddSheets";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "关联表单";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button button_GoUpper;
        private System.Windows.Forms.TreeView treeView_Sheets;
        private System.Windows.Forms.ListView listView_Sheets;
        private System.Windows.Forms.Button button_GoDown;
        private System.Windows.Forms.Button button_Select;
        private System.Windows.Forms.Button button_Remove;
        private System.Windows.Forms.ColumnHeader DESCRIPTION;
        private System.Windows.Forms.ColumnHeader ID;
        private System.Windows.Forms.ImageList imageList1;
    }
}
