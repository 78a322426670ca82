namespace ManyGridDesign
{
    partial class FormManyGrdDesign
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormManyGrdDesign));
            this.pl_Lift = new System.Windows.Forms.Panel();
            this.GridTree = new System.Windows.Forms.TreeView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pl_Mid = new System.Windows.Forms.Panel();
            this.gridControl = new Cyroto.Client.BizUIS.Controls.GridControl();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.containerControl.SuspendLayout();
            this.pl_Lift.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.pl_Mid.SuspendLayout();
            this.SuspendLayout();
            // 
            // containerControl
            // 
            this.containerControl.Controls.Add(this.panel2);
            this.containerControl.Controls.Add(this.pl_Lift);
            this.containerControl.Size = new System.Drawing.Size(787, 462);
            // 
            // pl_Lift
            // 
            this.pl_Lift.Controls.Add(this.GridTree);
            this.pl_Lift.Dock = System.Windows.Forms.DockStyle.Left;
            this.pl_Lift.Location = new System.Drawing.Point(0, 0);
            this.pl_Lift.Name = "pl_Lift";
            this.pl_Lift.Size = new System.Drawing.Size(143, 462);
            this.pl_Lift.TabIndex = 4;
            // 
            // GridTree
            // 
            this.GridTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridTree.Location = new System.Drawing.Point(0, 0);
            this.GridTree.Name = "GridTree";
            this.GridTree.Size = new System.Drawing.Size(143, 462);
            this.GridTree.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.splitter1);
            this.panel2.Controls.Add(this.pl_Mid);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(143, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(644, 462);
            this.panel2.TabIndex = 5;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tabControl1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 403);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(644, 59);
            this.panel4.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(644, 59);
            this.tabControl1.TabIndex = 1;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 400);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(644, 3);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // pl_Mid
            // 
            this.pl_Mid.Controls.Add(this.gridControl);
            this.pl_Mid.Dock = System.Windows.Forms.DockStyle.Top;
            this.pl_Mid.Location = new System.Drawing.Point(0, 0);
            this.pl_Mid.Name = "pl_Mid";
            this.pl_Mid.Size = new System.Drawing.Size(644, 400);
            this.pl_Mid.TabIndex = 0;
            // 
            // gridControl
            // 
            this.gridControl.AutoSave = true;
            this.gridControl.BackColor = System.Drawing.Color.White;
            this.gridControl.CardID = "";
            this.gridControl.CellCardID = "";
            this.gridControl.CellListID = "";
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.GridData = null;
            this.gridControl.InputTager = "";
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.Name = "gridControl";
            this.gridControl.NowEditState = Cyroto.Client.EditState.Design;
            this.gridControl.ReadOnlyMode = false;
            this.gridControl.RelationCol = "";
            this.gridControl.SelectOrder = "";
            this.gridControl.Size = new System.Drawing.Size(644, 400);
            this.gridControl.TabIndex = 2;
            this.gridControl.TableName = "";
            this.gridControl.TreeName = "";
            this.gridControl.ViewID = "";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.White;
            this.imageList1.Images.SetKeyName(0, "工具箱16×16.bmp");
            this.imageList1.Images.SetKeyName(1, "字段列16×16.bmp");
            // 
            // FormManyGrdDesign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(787, 533);
            this.GUID = "25036E87-A53A-4ee8-9232-CB1E88C3C808";
            this.Name = "FormManyGrdDesign";
            this.Text = "多表设计";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormManyGrdDesign_Load);
            this.containerControl.ResumeLayout(false);
            this.pl_Lift.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.pl_Mid.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Panel pl_Lift;
        private System.Windows.Forms.TreeView GridTree;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel pl_Mid;
        private Cyroto.Client.BizUIS.Controls.GridControl gridControl;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Splitter splitter1;
    }
}
