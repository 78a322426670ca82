namespace Cyroto.Client.Report {
    public class frmDebug : System.Windows.Forms.Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        System.Windows.Forms.GroupBox groupBox1;
        System.Windows.Forms.Splitter splitter1;
        System.Windows.Forms.Splitter splitter2;
        System.Windows.Forms.GroupBox groupBox2;

        System.Windows.Forms.Splitter splitter3;
        System.Windows.Forms.GroupBox groupBox3;

        System.Windows.Forms.Splitter splitter4;
        System.Windows.Forms.GroupBox groupBox4;

        System.Windows.Forms.Splitter splitter5;
        System.Windows.Forms.GroupBox groupBox5;

        System.Windows.Forms.Splitter splitter6;
        System.Windows.Forms.GroupBox groupBox6;

        System.Windows.Forms.GroupBox groupBox7;

        public System.Windows.Forms.DataGridView dTableCollection;
        public System.Windows.Forms.DataGridView dColumnCollection;
        public System.Windows.Forms.DataGridView dRelationCollection;
        public System.Windows.Forms.DataGridView dRowCondition;
        public System.Windows.Forms.DataGridView dColCondition;
        public System.Windows.Forms.DataGridView dCellCondition;
        public System.Windows.Forms.RichTextBox sqlTxt;

        public frmDebug() {
            InitializeComponent();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if((disposing)&&(components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.dTableCollection = new System.Windows.Forms.DataGridView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dColumnCollection = new System.Windows.Forms.DataGridView();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dRelationCollection = new System.Windows.Forms.DataGridView();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.dRowCondition = new System.Windows.Forms.DataGridView();
            this.splitter5 = new System.Windows.Forms.Splitter();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.dColCondition = new System.Windows.Forms.DataGridView();
            this.splitter6 = new System.Windows.Forms.Splitter();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.dCellCondition = new System.Windows.Forms.DataGridView();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.sqlTxt = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dTableCollection)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dColumnCollection)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dRelationCollection)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dRowCondition)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dColCondition)).BeginInit();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dCellCondition)).BeginInit();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // dTableCollection
            // 
            this.dTableCollection.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dTableCollection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTableCollection.Location = new System.Drawing.Point(3, 17);
            this.dTableCollection.Name = "dTableCollection";
            this.dTableCollection.RowTemplate.Height = 23;
            this.dTableCollection.Size = new System.Drawing.Size(954, 61);
            this.dTableCollection.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dTableCollection);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(960, 81);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "TableCollection";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 81);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(960, 3);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 207);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(960, 3);
            this.splitter2.TabIndex = 4;
            this.splitter2.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dColumnCollection);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 84);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(960, 123);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "ColumnCollection";
            // 
            // dColumnCollection
            // 
            this.dColumnCollection.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dColumnCollection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dColumnCollection.Location = new System.Drawing.Point(3, 17);
            this.dColumnCollection.Name = "dColumnCollection";
            this.dColumnCollection.RowTemplate.Height = 23;
            this.dColumnCollection.Size = new System.Drawing.Size(954, 103);
            this.dColumnCollection.TabIndex = 0;
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter3.Location = new System.Drawing.Point(0, 308);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(960, 3);
            this.splitter3.TabIndex = 6;
            this.splitter3.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.dRelationCollection);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(0, 210);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(960, 98);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "RelationCollection";
            // 
            // dRelationCollection
            // 
            this.dRelationCollection.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dRelationCollection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dRelationCollection.Location = new System.Drawing.Point(3, 17);
            this.dRelationCollection.Name = "dRelationCollection";
            this.dRelationCollection.RowTemplate.Height = 23;
            this.dRelationCollection.Size = new System.Drawing.Size(954, 78);
            this.dRelationCollection.TabIndex = 0;
            // 
            // splitter4
            // 
            this.splitter4.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter4.Location = new System.Drawing.Point(0, 405);
            this.splitter4.Name = "splitter4";
            this.splitter4.Size = new System.Drawing.Size(960, 3);
            this.splitter4.TabIndex = 8;
            this.splitter4.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.dRowCondition);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.Location = new System.Drawing.Point(0, 311);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(960, 94);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "RowCondition";
            // 
            // dRowCondition
            // 
            this.dRowCondition.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dRowCondition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dRowCondition.Location = new System.Drawing.Point(3, 17);
            this.dRowCondition.Name = "dRowCondition";
            this.dRowCondition.RowTemplate.Height = 23;
            this.dRowCondition.Size = new System.Drawing.Size(954, 74);
            this.dRowCondition.TabIndex = 0;
            // 
            // splitter5
            // 
            this.splitter5.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter5.Location = new System.Drawing.Point(0, 547);
            this.splitter5.Name = "splitter5";
            this.splitter5.Size = new System.Drawing.Size(960, 3);
            this.splitter5.TabIndex = 10;
            this.splitter5.TabStop = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.dColCondition);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox5.Location = new System.Drawing.Point(0, 408);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(960, 139);
            this.groupBox5.TabIndex = 9;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "ColCondition";
            // 
            // dColCondition
            // 
            this.dColCondition.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dColCondition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dColCondition.Location = new System.Drawing.Point(3, 17);
            this.dColCondition.Name = "dColCondition";
            this.dColCondition.RowTemplate.Height = 23;
            this.dColCondition.Size = new System.Drawing.Size(954, 119);
            this.dColCondition.TabIndex = 0;
            // 
            // splitter6
            // 
            this.splitter6.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter6.Location = new System.Drawing.Point(0, 689);
            this.splitter6.Name = "splitter6";
            this.splitter6.Size = new System.Drawing.Size(960, 3);
            this.splitter6.TabIndex = 12;
            this.splitter6.TabStop = false;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.dCellCondition);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox6.Location = new System.Drawing.Point(0, 550);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(960, 139);
            this.groupBox6.TabIndex = 11;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "CellCondition";
            // 
            // dCellCondition
            // 
            this.dCellCondition.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dCellCondition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dCellCondition.Location = new System.Drawing.Point(3, 17);
            this.dCellCondition.Name = "dCellCondition";
            this.dCellCondition.RowTemplate.Height = 23;
            this.dCellCondition.Size = new System.Drawing.Size(954, 119);
            this.dCellCondition.TabIndex = 0;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.sqlTxt);
            this.groupBox7.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox7.Location = new System.Drawing.Point(0, 692);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(960, 139);
            this.groupBox7.TabIndex = 13;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "SQL";
            // 
            // sqlTxt
            // 
            this.sqlTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlTxt.Location = new System.Drawing.Point(3, 17);
            this.sqlTxt.Name = "sqlTxt";
            this.sqlTxt.Size = new System.Drawing.Size(954, 119);
            this.sqlTxt.TabIndex = 0;
            this.sqlTxt.Text = "";
            // 
            // frmDebug
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(960, 784);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.splitter6);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.splitter5);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.splitter4);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.splitter3);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.groupBox1);
            this.Name = "frmDebug";
            this.Text = "frmDebug";
            ((System.ComponentModel.ISupportInitialize)(this.dTableCollection)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dColumnCollection)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dRelationCollection)).EndInit();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dRowCondition)).EndInit();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dColCondition)).EndInit();
            this.groupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dCellCondition)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
