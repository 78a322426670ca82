/*
 * Shows a yes/no dialog that asks whether an upload or download should be incremental or a full
 * redo, and explains the chosen mode in a tip label. The constructor's flag picks the wording:
 * "UpLoad" gives upload text, and any other value gives download text. The caller reads the two
 * public radio buttons after the dialog closes with OK or Cancel.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Projects.RailWay.Dialog.FunctionDialog
{   
    public class FormDown : Cyroto.Bases.CyrotoForm
    {
        private System.Windows.Forms.Button btn_Cancle;
        private System.Windows.Forms.Button btn_Ok;
        private System.Windows.Forms.Label label_Tip;
        /// <summary>
        /// Public so the caller can read which mode was chosen once the dialog returns; exactly one
        /// of the pair is checked.
        /// </summary>
        public RadioButton radioButton_Zengliang;
        public RadioButton radioButton_Redo;
        private GroupBox groupBox1;
        private Panel panel1;
        /// <summary>
        /// Compared with "UpLoad" to choose between upload and download wording for the tip.
        /// </summary>
        private string strflag = string.Empty;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Errors during construction are swallowed, so a failed InitializeComponent leaves a form
        /// without its controls.
        /// </summary>
        public FormDown(string strflag)
        {
            try
            {
                this.strflag = strflag;

                InitializeComponent();
                // The Load handler is attached after InitializeComponent, so it runs against the
                // designer defaults, where the incremental button is checked.
                this.Load += new EventHandler(FormDown_Load);
            }
            catch
            {

            }
        }   

        
        
        private void radioButton_Zengliang_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rbtn_one = sender as RadioButton;
            // Switching options raises CheckedChanged on both buttons; only the one becoming
            // checked rewrites the tip.
            if (rbtn_one.Checked)
            {
                if (strflag == "UpLoad")
                {
                    this.label_Tip.Text = "    增量的含义是：只操作新的数据，不操作以前已经同类操作的数据，比如上传，只上传新的数据，不上传已经上传的数据。";
                }
                else
                {
                    this.label_Tip.Text = "    增量的含义是：只操作新的数据，不操作以前已经同类操作的数据，比如下载，只下载新的数据，不下载已经下载的数据。";
                }
            }
        }

        
        private void radioButton_Redo_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rbtn_two = sender as RadioButton;
            if (rbtn_two.Checked)
            {
                if (strflag == "UpLoad")
                {
                    this.label_Tip.Text = "    重新的含义是：无论以前是否有过类似操作，都重新再做一遍，比如上传，即时该数据已经上传过，也重新上传";
                }
                else
                {
                    this.label_Tip.Text = "    重新的含义是：无论以前是否有过类似操作，都重新再做一遍，比如下载，即时该数据已经下载过，也重新下载";
                }
            }
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is also set in the designer; Close ends the dialog with OK
            // either way.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_Cancle_Click(object sender, EventArgs e)
        {            
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void FormDown_Load(object sender, EventArgs e)
        {

            // Sets the tip from whichever radio button starts checked, with upload or download
            // wording chosen by strflag.
            if (this.radioButton_Zengliang.Checked)
            {
                if (strflag == "UpLoad")
                {
                    this.label_Tip.Text = "    增量上传的含义是：以前上传的数据不上传，只上传上次上传以后新增或者修改的数据。";
                }
                else
                {
                    this.label_Tip.Text = "    增量下载的含义是：以前下载的数据不下载，只下载上次下载以后新增或者修改的数据。";
                }
            }

            if (this.radioButton_Redo.Checked)
            {
                if (strflag == "UpLoad")
                {
                    this.label_Tip.Text = "    重新的含义是：无论以前是否有过类似操作，都重新再做一遍，比如上传，即时该数据已经上传过，也重新上传";
                }
                else
                {
                    this.label_Tip.Text = "    重新的含义是：无论以前是否有过类似操作，都重新再做一遍，比如下载，即时该数据已经下载过，也重新下载";
                }
            }
        }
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
            this.radioButton_Zengliang = new System.Windows.Forms.RadioButton();
            this.btn_Cancle = new System.Windows.Forms.Button();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.radioButton_Redo = new System.Windows.Forms.RadioButton();
            this.label_Tip = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButton_Zengliang
            // 
            this.radioButton_Zengliang.AutoSize = true;
            this.radioButton_Zengliang.Checked = true;
            this.radioButton_Zengliang.Location = new System.Drawing.Point(38, 8);
            this.radioButton_Zengliang.Name = "radioButton_Zengliang";
            this.radioButton_Zengliang.Size = new System.Drawing.Size(71, 16);
            this.radioButton_Zengliang.TabIndex = 0;
            this.radioButton_Zengliang.TabStop = true;
            this.radioButton_Zengliang.Text = "增量上传";
            this.radioButton_Zengliang.UseVisualStyleBackColor = true;
            this.radioButton_Zengliang.CheckedChanged += new System.EventHandler(this.radioButton_Zengliang_CheckedChanged);
            // 
            // btn_Cancle
            // 
            this.btn_Cancle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancle.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btn_Cancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancle.Location = new System.Drawing.Point(290, 121);
            this.btn_Cancle.Name = "btn_Cancle";
            this.btn_Cancle.Size = new System.Drawing.Size(66, 27);
            this.btn_Cancle.TabIndex = 3;
            this.btn_Cancle.Text = "取消(&C)";
            this.btn_Cancle.UseVisualStyleBackColor = true;
            this.btn_Cancle.Click += new System.EventHandler(this.btn_Cancle_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Ok.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btn_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Ok.Location = new System.Drawing.Point(213, 121);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(71, 27);
            this.btn_Ok.TabIndex = 2;
            this.btn_Ok.Text = "确定(&O)";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // radioButton_Redo
            // 
            this.radioButton_Redo.AutoSize = true;
            this.radioButton_Redo.Location = new System.Drawing.Point(203, 8);
            this.radioButton_Redo.Name = "radioButton_Redo";
            this.radioButton_Redo.Size = new System.Drawing.Size(71, 16);
            this.radioButton_Redo.TabIndex = 4;
            this.radioButton_Redo.Text = "重新上传";
            this.radioButton_Redo.UseVisualStyleBackColor = true;
            this.radioButton_Redo.CheckedChanged += new System.EventHandler(this.radioButton_Redo_CheckedChanged);
            // 
            // label_Tip
            // 
            this.label_Tip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label_Tip.Location = new System.Drawing.Point(3, 55);
            this.label_Tip.Name = "label_Tip";
            this.label_Tip.Size = new System.Drawing.Size(349, 54);
            this.label_Tip.TabIndex = 5;
            this.label_Tip.Text = "    增量上传的含义是：以前上传的数据不上传，只上传上次上传以后新增或者修改的数据";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.label_Tip);
            this.groupBox1.Location = new System.Drawing.Point(7, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(355, 112);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButton_Zengliang);
            this.panel1.Controls.Add(this.radioButton_Redo);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(349, 35);
            this.panel1.TabIndex = 6;
            // 
            // FormDown
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancle;
            this.ClientSize = new System.Drawing.Size(370, 151);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_Cancle);
            this.Controls.Add(this.btn_Ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDown";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "询问";
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
