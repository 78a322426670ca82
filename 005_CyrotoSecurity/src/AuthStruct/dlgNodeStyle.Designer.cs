/// <summary>
/// 关系图节点样式设置界面
/// </summary>
namespace Cyroto.Security.AuthStruct
{
    public partial class dlgNodeStyle
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgNodeStyle));
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbStyle = new Cyroto.Security.AuthStruct.ComboBoxEx();
            this.imgMain = new System.Windows.Forms.ImageList(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.btnColor = new System.Windows.Forms.Button();
            this.txtColor = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.clrDlg = new System.Windows.Forms.ColorDialog();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(196, 88);
            this.panel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cmbStyle);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnColor);
            this.groupBox1.Controls.Add(this.txtColor);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(196, 88);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 26);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "形状:";
            // 
            // cmbStyle
            // 
            this.cmbStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStyle.FormattingEnabled = true;
            this.cmbStyle.ImageList = this.imgMain;
            this.cmbStyle.Location = new System.Drawing.Point(58, 21);
            this.cmbStyle.Margin = new System.Windows.Forms.Padding(2);
            this.cmbStyle.Name = "cmbStyle";
            this.cmbStyle.Size = new System.Drawing.Size(121, 22);
            this.cmbStyle.TabIndex = 0;
            // 
            // imgMain
            // 
            this.imgMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgMain.ImageStream")));
            this.imgMain.TransparentColor = System.Drawing.Color.Transparent;
            this.imgMain.Images.SetKeyName(0, "AlternateProcess.bmp");
            this.imgMain.Images.SetKeyName(1, "Card.bmp");
            this.imgMain.Images.SetKeyName(2, "Collate.bmp");
            this.imgMain.Images.SetKeyName(3, "Connector.bmp");
            this.imgMain.Images.SetKeyName(4, "Custom.bmp");
            this.imgMain.Images.SetKeyName(5, "Data.bmp");
            this.imgMain.Images.SetKeyName(6, "Decision.bmp");
            this.imgMain.Images.SetKeyName(7, "Delay.bmp");
            this.imgMain.Images.SetKeyName(8, "DirectAccessStorage.bmp");
            this.imgMain.Images.SetKeyName(9, "Display.bmp");
            this.imgMain.Images.SetKeyName(10, "Document.bmp");
            this.imgMain.Images.SetKeyName(11, "Ellipse.bmp");
            this.imgMain.Images.SetKeyName(12, "Extract.bmp");
            this.imgMain.Images.SetKeyName(13, "Hexagon.bmp");
            this.imgMain.Images.SetKeyName(14, "InternalStorage.bmp");
            this.imgMain.Images.SetKeyName(15, "Losange.bmp");
            this.imgMain.Images.SetKeyName(16, "MagneticDisk.bmp");
            this.imgMain.Images.SetKeyName(17, "ManualInput.bmp");
            this.imgMain.Images.SetKeyName(18, "ManualOperation.bmp");
            this.imgMain.Images.SetKeyName(19, "Merge.bmp");
            this.imgMain.Images.SetKeyName(20, "MultiDocument.bmp");
            this.imgMain.Images.SetKeyName(21, "Octogon.bmp");
            this.imgMain.Images.SetKeyName(22, "OffPageConnection.bmp");
            this.imgMain.Images.SetKeyName(23, "Or.bmp");
            this.imgMain.Images.SetKeyName(24, "OrGate.bmp");
            this.imgMain.Images.SetKeyName(25, "Pentagon.bmp");
            this.imgMain.Images.SetKeyName(26, "PredeFineProcess.bmp");
            this.imgMain.Images.SetKeyName(27, "Preparation.bmp");
            this.imgMain.Images.SetKeyName(28, "Process.bmp");
            this.imgMain.Images.SetKeyName(29, "ProcessISO9000.bmp");
            this.imgMain.Images.SetKeyName(30, "PunchedTape.bmp");
            this.imgMain.Images.SetKeyName(31, "Rectangle.bmp");
            this.imgMain.Images.SetKeyName(32, "RectEdgeBump.bmp");
            this.imgMain.Images.SetKeyName(33, "RectEdgeEtched.bmp");
            this.imgMain.Images.SetKeyName(34, "RectEdgeRaised.bmp");
            this.imgMain.Images.SetKeyName(35, "RectEdgeSunken.bmp");
            this.imgMain.Images.SetKeyName(36, "RoundRect.bmp");
            this.imgMain.Images.SetKeyName(37, "SequentialAccess.bmp");
            this.imgMain.Images.SetKeyName(38, "Sort.bmp");
            this.imgMain.Images.SetKeyName(39, "StoreData.bmp");
            this.imgMain.Images.SetKeyName(40, "SummingJunction.bmp");
            this.imgMain.Images.SetKeyName(41, "Termination.bmp");
            this.imgMain.Images.SetKeyName(42, "TransPort.bmp");
            this.imgMain.Images.SetKeyName(43, "Triangle.bmp");
            this.imgMain.Images.SetKeyName(44, "TriangleRectangle.bmp");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 58);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "颜色:";
            // 
            // btnColor
            // 
            this.btnColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnColor.Location = new System.Drawing.Point(158, 54);
            this.btnColor.Margin = new System.Windows.Forms.Padding(2);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(20, 20);
            this.btnColor.TabIndex = 4;
            this.btnColor.Text = "…";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // txtColor
            // 
            this.txtColor.BackColor = System.Drawing.SystemColors.Window;
            this.txtColor.Location = new System.Drawing.Point(58, 54);
            this.txtColor.Margin = new System.Windows.Forms.Padding(2);
            this.txtColor.Name = "txtColor";
            this.txtColor.ReadOnly = true;
            this.txtColor.Size = new System.Drawing.Size(121, 21);
            this.txtColor.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.button1);
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnOK);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 88);
            this.panel2.Margin = new System.Windows.Forms.Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(196, 40);
            this.panel2.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(4, 10);
            this.button1.Margin = new System.Windows.Forms.Padding(2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(56, 22);
            this.button1.TabIndex = 2;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(123, 10);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(56, 22);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(63, 10);
            this.btnOK.Margin = new System.Windows.Forms.Padding(2);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(56, 22);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // dlgNodeStyle
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(196, 128);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.Name = "dlgNodeStyle";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "节点样式";
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnColor;
        private System.Windows.Forms.TextBox txtColor;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ColorDialog clrDlg;
        private ComboBoxEx cmbStyle;
        private System.Windows.Forms.ImageList imgMain;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
